/*
 * At start, clamps the main camera's aspect between 16:9 and 17:9, so a 4:3 screen renders at
 * 16:9.
 */
using UnityEngine;

public class cCameraScaler : MonoBehaviour {
    

	// Use this for initialization
	void Start () {
        float cur_width = Screen.width;
        float cur_height = Screen.height;
        float minAspect = 16.0f / 9.0f;
        float maxAspect = 17.0f / 9.0f;
        Camera.main.aspect = Mathf.Clamp(cur_width / cur_height, minAspect, maxAspect);
    }
}

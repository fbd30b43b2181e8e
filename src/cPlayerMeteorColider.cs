/*
 * Ends the current meteor storm and plays a sound when an object tagged Asteroid enters this 3D
 * trigger.
 */
using UnityEngine;

public class cPlayerMeteorColider : MonoBehaviour {
    public GameObject Sound;
    // Use this for initialization
    void Start () {
		
	}

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Asteroid") {
            cLevelsController.instance.AccualPlayMeteors.EndMeteors();
            Instantiate(Sound);
        }
    }
}

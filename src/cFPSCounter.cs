/*
 * Shows frames per second when the saved profile's showFPS setting is on; the setting is read once
 * at start. Frames are counted until more than a second has passed, then shown and reset.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSave;

public class cFPSCounter : MonoBehaviour
{
    public Text FPSText;
    private float Timer;
    private int FPS;
    private bool active;

    // Use this for initialization
    void Start()
    {
        active = GameSave.GameSave.profile.settings.showFPS;
        FPSText.gameObject.SetActive(active);
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            ++FPS;
            Timer += Time.deltaTime;
            if (Timer > 1.0f)
            {
                FPSText.text = "FPS: " + FPS;
                FPS = 0;
                // Subtracting one second keeps the leftover time in the next count.
                Timer -= 1.0f;
            }
        }

    }
}

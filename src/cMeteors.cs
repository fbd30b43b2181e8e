/*
 * Runs a meteor storm. Start enables the player's meteor collider, sets up two GUI sliders, blocks
 * shooting, and begins spawning a second later. Update spawns an asteroid or a drop every
 * RespTimer/PlayerSpeed seconds. FixedUpdate eases PlayerSpeed between 1 and PlayerSpeedMax from
 * the held fire button and moves the distance slider forward. EndMeteors runs when
 * MeteorstromDistance is covered or when an asteroid hits the player collider; it clears asteroids
 * and drops, reports speed and distance percentages, and destroys the storm.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cMeteors : MonoBehaviour {
    [HideInInspector]
    public cLevelsController levelControler;

    [HideInInspector]
    public GameObject PlayerColiders;

    [Header("Meteors")]
    public GameObject[] MeteorsObjects;
    public GameObject[] DropItems;
    public float DropChance;
    public Vector2 RespLeftClamp;
    public Vector2 RespRightClamp;

    public float sizeMin;
    public float sizeMax;
    public float SizeOffset;

    public float SpeedMin;
    public float SpeedMax;

    public float RespTimer ;

    private float Timer;
    [Header("Player")]
    public float PlayerSpeed = 1;
    

    public float PlayerSpeedMax;
    public float VelocitySpeedIncrease;
    /// <summary>
    /// Static, so a new storm begins at the boost level the last one ended with, even though Start
    /// resets PlayerSpeed.
    /// </summary>
    private static float speedLerp;
    public float MeteorstromDistance;

    private bool bstartMeteors;
    private Slider SpeedSlider;
    private Slider ValueSlider;
    /// <summary>
    /// PlayerSpeed summed at each spawn and the number of spawns, used for the average speed in
    /// EndMeteors.
    /// </summary>
    private float SpeedSum;
    private int SpeedCounts;

    void Start() {
        PlayerColiders = cPlayer.instance.MeteorColider;
        PlayerColiders.SetActive(true);
        bstartMeteors = false;
        cGameController.PlayMeteorstromAnim(string.Empty);
        Invoke("startMeteors", 1);
        PlayerSpeed = 1;
        SpeedSlider = cGUI.instance.MeteorSpeedSlider.GetComponent<Slider>();
        ValueSlider = cGUI.instance.MeteorValueSlider.GetComponent<Slider>();
        cGUI.instance.ShowMetoerSliders();
        SpeedSlider.maxValue = PlayerSpeedMax-1;
        SpeedSlider.value = 0;
        ValueSlider.maxValue = MeteorstromDistance;
        ValueSlider.minValue = 0f;
        ValueSlider.value = 0f;
        cGameController.CanShot(false);
    }

    void Update() {
        if (bstartMeteors) {
            Timer += Time.deltaTime;
            // Higher speed shortens the gap: RespTimer 0.5 at speed 2 spawns every 0.25 seconds.
            // Subtracting the gap keeps the remainder.
            if (Timer >= (RespTimer / PlayerSpeed)) {
                SpeedSum += PlayerSpeed;
                ++SpeedCounts;
                RespMeteor();

                Timer -= (RespTimer / PlayerSpeed);
            }
        }
    }

    void FixedUpdate() {
        if (D.Dy.GetButton("Fire1")) {
            // In FixedUpdate, deltaTime is the fixed step. With VelocitySpeedIncrease 0.5, holding
            // the button for 2 seconds reaches full speed. speedLerp is clamped afterwards so it
            // cannot wind up past 0 or 1.
            speedLerp += VelocitySpeedIncrease * Time.deltaTime;
        } else {
            speedLerp -= VelocitySpeedIncrease * Time.deltaTime;
        }
        PlayerSpeed = Mathf.Lerp(1, PlayerSpeedMax, speedLerp);
        PlayerSpeed = Mathf.Clamp(PlayerSpeed, 1, PlayerSpeedMax);
        speedLerp = Mathf.Clamp01(speedLerp);
        if (bstartMeteors) {
            SpeedSlider.value = PlayerSpeed - 1;

            // Distance grows by PlayerSpeed per second, so 100 units take 100 seconds at speed 1
            // and 50 at speed 2.
            ValueSlider.value += Time.fixedDeltaTime * PlayerSpeed;
            if (ValueSlider.value >= ValueSlider.maxValue) {
                EndMeteors();
            }

        }
    }

    private void RespMeteor() {
        // x is random between the two clamp x values; y is the midpoint of their y values.
        Vector2 pos = new Vector2(Random.Range(RespLeftClamp.x, RespRightClamp.x), (RespRightClamp.y+RespLeftClamp.y)/2);
        float speed = Random.Range(SpeedMin, SpeedMax);
        // The integer Range gives 0–99, so DropChance 10 makes a drop on 11 of 100 rolls.
        if (DropChance >= Random.Range(0, 100)) {
            Drop(speed, pos);
        } else {
            cAsteroid asteroid = Instantiate(MeteorsObjects[Random.Range(0, MeteorsObjects.Length)],pos, Quaternion.identity).GetComponent<cAsteroid>();
            asteroid.speed = speed;
            asteroid.RotacionSpeedPerAxis = new Vector3(Random.Range(30, -30), Random.Range(30, -30), 0);
            float size = Random.Range(sizeMin, sizeMax);
            // Each axis adds its own ±SizeOffset jitter to a shared base size.
            asteroid.transform.localScale = new Vector3(size + Random.Range(-SizeOffset, SizeOffset), size + Random.Range(-SizeOffset, SizeOffset), size + Random.Range(-SizeOffset, SizeOffset));
            asteroid.levelInstance = this;
        }
    }

    void Drop(float Speed, Vector3 pos) {
        // Drops appear 5 units above the spawn point, at z 4.
        pos = new Vector3(pos.x, pos.y+5, 4);
        cAsteroid item = Instantiate(DropItems[Random.Range(0, DropItems.Length)], pos, Quaternion.identity).GetComponent<cAsteroid>();
        item.speed = Speed;
        item.levelInstance = this;
    }

    public void startMeteors() {
        bstartMeteors = true;
    }

    public void EndMeteors() {
        bstartMeteors = false;
        PlayerColiders.SetActive(false);
        GameObject[] DestoryItems = GameObject.FindGameObjectsWithTag("Asteroid");
        foreach (GameObject item in DestoryItems) {
            Destroy(item);
        }
        DestoryItems = GameObject.FindGameObjectsWithTag("Drop Item");
        foreach (GameObject item in DestoryItems) {
            Destroy(item);
        }
        cGameController.CanShot(true);
        cGUI.instance.HideMeteorSliders();
        // Average speed above the base of 1, as a percent of the boost range. Example: speeds 1.5
        // and 2.5 give (4 - 2) / 2 = 1, and with PlayerSpeedMax 3 that is 1 × 100 / 2 = 50%.
        float SpeedPercent = (SpeedSum - SpeedCounts) / SpeedCounts;
        SpeedPercent = SpeedPercent * 100 / (PlayerSpeedMax - 1);
        cGUI.instance.MeteorstromStats((int)SpeedPercent,(int)((ValueSlider.value * 100)/MeteorstromDistance));
        Destroy(gameObject);
    }
}

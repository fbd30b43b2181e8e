/*
 * Moves a falling item. Its fall speed is the smaller of two rolls in [FallSpeedMIN,
 * FallSpeedMAX], which skews it toward the slow end. Each physics step moves it down and spins it
 * about the y axis. Setting recalculateSpeed rerolls once; moreSpeed makes the speed ease toward
 * FallSpeedMAX + 3.
 */
using UnityEngine;

public class cMover : MonoBehaviour {

    [HideInInspector]
    public float Speed;
    public float rotateSpeed;
    public float FallSpeedMIN;
    public float FallSpeedMAX;
    bool fastDrop;
    [HideInInspector]
    public bool recalculateSpeed;
    // Use this for initialization
    void Start () {
        float roll1 = Random.Range(FallSpeedMIN, FallSpeedMAX);
        float roll2 = Random.Range(FallSpeedMIN, FallSpeedMAX);
        Speed = roll1 < roll2? roll1 : roll2;
    }
	
	// Update is called once per frame
	void Update () {
        if (recalculateSpeed) {
            calculateSpeed();
        }
    }

    private void calculateSpeed() {
        float roll1 = Random.Range(FallSpeedMIN, FallSpeedMAX);
        float roll2 = Random.Range(FallSpeedMIN, FallSpeedMAX);
        Speed = roll1 < roll2? roll1 : roll2;
        recalculateSpeed = false;
    }

    void FixedUpdate () {
		transform.position += Vector3.down * Speed * Time.fixedDeltaTime;
        transform.Rotate(Vector3.up, rotateSpeed* Time.fixedDeltaTime);
        if (fastDrop) {
            // Closes 3% of the gap each fixed step.
            Speed = Mathf.Lerp(Speed, FallSpeedMAX + 3, 0.03f);
        }
    }
    
    public void moreSpeed() {
        fastDrop = true;
    }
}

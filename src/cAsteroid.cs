using UnityEngine;

public class cAsteroid : MonoBehaviour {

	public float speed;
	public Vector3 RotacionSpeedPerAxis;
	public cMeteors levelInstance;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The fall speed scales with the level's PlayerSpeed, so levelInstance must be set before
		// the first Update. The two-argument Vector3 sets z to 0.
		transform.position = new Vector3(transform.position.x, transform.position.y - speed * levelInstance.PlayerSpeed * Time.deltaTime);
		// Spin is in degrees per second on each axis.
		transform.Rotate(RotacionSpeedPerAxis*Time.deltaTime);
	}
}

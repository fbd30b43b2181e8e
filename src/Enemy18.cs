/*
 * Enemy variant whose shot spawns one randomly chosen bullet prefab just below itself.
 */
using UnityEngine;

public class Enemy18 : cEnemy2 {
	
	public GameObject[] Bullets;
	
	public override void shoot () {
		Instantiate(Bullets[Random.Range(0, Bullets.Length)], new Vector3(transform.position.x,  transform.position.y-0.25f, 0), Quaternion.identity);
	}
}

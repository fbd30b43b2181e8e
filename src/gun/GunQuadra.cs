/*
 * Fires four bullets in a row above the gun, at x offsets -0.7, -0.2, 0.2 and 0.7, then plays its
 * clip.
 */
using UnityEngine;

namespace gun
{
	public class GunQuadra : cInterfaceGun {
		public GameObject bullet;
				
		public override void shoot ()
		{
			
			// All four bullets share one tilt; integer Range gives a whole number from -3 to 2
			// degrees.
			Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(-3, 3));
			Vector3 pos = new Vector3(transform.position.x-0.7f, transform.position.y+0.5f, 0);
			Vector3 pos1 = new Vector3(transform.position.x-0.2f, transform.position.y+0.5f, 0);
			Vector3 pos2 = new Vector3(transform.position.x+0.2f, transform.position.y+0.5f, 0);
			Vector3 pos3 = new Vector3(transform.position.x+0.7f, transform.position.y+0.5f, 0);
			Instantiate(bullet, pos, rotation);
			Instantiate(bullet, pos1, rotation);
			Instantiate(bullet, pos2, rotation);
			Instantiate(bullet, pos3, rotation);
			Audio.PlayOneShot(Audio.clip);
		}
	}
}

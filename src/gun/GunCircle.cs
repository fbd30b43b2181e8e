/*
 * Fires two parallel bullets two units apart, half a unit above the gun, and plays its clip.
 */
using UnityEngine;

namespace gun
{
	public class GunCircle : cInterfaceGun {
		public GameObject bullet;
		
		public override void shoot ()
		{
			// Both bullets share one tilt between -1.5 and 1.5 degrees.
			Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(-1.5f, 1.5f));
			Vector3 pos1 = new Vector3(transform.position.x-1f, transform.position.y+0.5f, 0);
			Vector3 pos2 = new Vector3(transform.position.x+1f, transform.position.y+0.5f, 0);
			Instantiate(bullet, pos1, rotation);
			Instantiate(bullet, pos2, rotation);
			Audio.PlayOneShot(Audio.clip);
		}
	}
}

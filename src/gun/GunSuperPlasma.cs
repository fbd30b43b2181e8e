/*
 * Fires three bullets above the gun: a centre one with a small random tilt, and two outer ones 0.7
 * units to each side.
 */
using UnityEngine;

namespace gun
{
	public class GunSuperPlasma : cInterfaceGun {
		public GameObject bullet;
		
		public override void shoot ()
		{	
			Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(-1.5f, 1.5f));
			Vector3 pos1 = new Vector3(transform.position.x-0.7f, transform.position.y+0.5f, 0);
			Vector3 pos2 = new Vector3(transform.position.x, transform.position.y+0.5f, 0);
			Vector3 pos3 = new Vector3(transform.position.x+0.7f, transform.position.y+0.5f, 0);
			// rotation.z is a quaternion component, under 0.02 for this tilt, so the side bullets
			// sit near +25 and -25 degrees.
			Instantiate(bullet, pos1, Quaternion.Euler(0, 0, rotation.z+25));
			Instantiate(bullet, pos2, rotation);
			Instantiate(bullet, pos3, Quaternion.Euler(0, 0, rotation.z-25));
			Audio.PlayOneShot(Audio.clip);
		}
	}
}

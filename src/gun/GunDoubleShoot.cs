/*
 * Fires two bullets 0.6 units apart above the gun, then plays its clip.
 */
using UnityEngine;

namespace gun
{
	public class GunDoubleShoot : cInterfaceGun {
		public GameObject bullet;
		
		public override void shoot ()
		{
			// Integer Range excludes the upper bound, so the shared tilt is a whole number from -3
			// to 2 degrees.
			Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(-3, 3));
			Vector3 pos1 = new Vector3(transform.position.x-0.3f, transform.position.y+0.5f, 0);
			Vector3 pos2 = new Vector3(transform.position.x+0.3f, transform.position.y+0.5f, 0);
			Instantiate(bullet, pos1, rotation);
			Instantiate(bullet, pos2, rotation);
			Audio.PlayOneShot(Audio.clip);
		}
	}
}

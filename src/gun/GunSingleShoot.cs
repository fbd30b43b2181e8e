/*
 * Fires one bullet half a unit above the gun, tilted by a random whole number of degrees from -3
 * to 2.
 */
using UnityEngine;

namespace gun
{
	public class GunSingleShoot : cInterfaceGun {
		public GameObject bullet;
		
		public override void shoot ()
		{
			Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(-3, 3));
			Vector3 pos = new Vector3(transform.position.x, transform.position.y+0.5f, 0);
			Instantiate(bullet, pos, rotation);
			Audio.PlayOneShot(Audio.clip);
		}
	}
}

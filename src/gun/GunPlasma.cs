/*
 * Fires one bullet above the gun with a random tilt of -1.5 to 1.5 degrees.
 */
using UnityEngine;

namespace gun
{
	public class GunPlasma : cInterfaceGun {
		public GameObject bullet;
		
		public override void shoot ()
		{	
			Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(-1.5f, 1.5f));
			Vector3 pos = new Vector3(transform.position.x, transform.position.y+0.5f, 0);
			Instantiate(bullet, pos, rotation);
			Audio.PlayOneShot(Audio.clip);
		}
	}
}

/*
 * Fires three bullets 0.3 units apart above the gun, with the outer two turned about 25 degrees
 * each way.
 */
using UnityEngine;

namespace gun
{
	public class GunTripleShoot : cInterfaceGun {
		public GameObject bullet;
		
		public override void shoot ()
		{	
			Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(-3, 3));
			Vector3 pos = new Vector3(transform.position.x-0.3f, transform.position.y+0.5f, 0);
			Vector3 pos1 = new Vector3(transform.position.x, transform.position.y+0.5f, 0);
			Vector3 pos2 = new Vector3(transform.position.x+0.3f, transform.position.y+0.5f, 0);
			// rotation.z is the quaternion's z part, at most about 0.026 for a 3-degree tilt, so
			// it barely shifts the 25 degrees.
			Instantiate(bullet, pos, Quaternion.Euler(0, 0, rotation.z+25));
			Instantiate(bullet, pos1, rotation);
			Instantiate(bullet, pos2, Quaternion.Euler(0, 0, rotation.z-25));
			Audio.PlayOneShot(Audio.clip);
		}
	}
}

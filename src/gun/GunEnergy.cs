/*
 * Fires bullets from the gun's centre and from two points half a unit to each side and a quarter
 * unit below.
 */
using UnityEngine;

namespace gun
{
	public class GunEnergy : cInterfaceGun {
		public GameObject bullet;
		
		public override void shoot ()
		{	
			Quaternion rotation = Quaternion.Euler(0, 0, 0);
			
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, 0);
			Vector3 pos1 = new Vector3(transform.position.x-0.5f, transform.position.y-0.25f, 0);
			Vector3 pos2 = new Vector3(transform.position.x+0.5f, transform.position.y-0.25f, 0);
			
			Instantiate(bullet, pos, rotation);
			
			
			// rotation is the identity, whose z component is 0, so the side bullets tilt exactly
			// +10 and -10 degrees.
			Instantiate(bullet, pos1, Quaternion.Euler(0, 0, rotation.z+10));
			Instantiate(bullet, pos, rotation);
			Instantiate(bullet, pos2, Quaternion.Euler(0, 0, rotation.z-10));
			Audio.PlayOneShot(Audio.clip);
		}
	}
}

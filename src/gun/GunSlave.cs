/*
 * Fires one straight bullet half a unit above the gun, then plays the assigned clip.
 */
using UnityEngine;

namespace gun
{
	public class GunSlave : cInterfaceGun {
		public GameObject bullet;
		
		public override void shoot ()
		{
			
			Quaternion rotation = Quaternion.Euler(0, 0, 0);
			Vector3 pos = new Vector3(transform.position.x, transform.position.y+0.5f, 0);
			Instantiate(bullet, pos, rotation);
			Audio.PlayOneShot(Audio.clip);
		}
	}
}

using A;
using UnityEngine;

/// <summary>
/// The player's gun slot: fires the current gun at its own rate while fewer than MAXbulletCount
/// player bullets are on screen.
/// </summary>
public class cGun : MonoBehaviour {
    // One gun per eGun, in enum order.
    public cInterfaceGun[] Guns;
    public eGun CurrentGun;
    public int MAXbulletCount;

    private float nextShotTime;

    public void shoot() {
        cInterfaceGun gun = Guns[(int)CurrentGun];
        if (UnityEngine.Time.time >= nextShotTime && GameObject.FindGameObjectsWithTag("playerBullet").Length < MAXbulletCount) {
            // The gun's Time field is its interval between shots.
            nextShotTime = UnityEngine.Time.time + gun.Time;
            gun.shoot();
        }
    }

    public void AddMAXbulletCount(int n) {
        MAXbulletCount += n;
    }

    public void SetGun(eGun g) {
        CurrentGun = g;
    }

    /// <summary>
    /// One step down the eGun order; Single stays Single.
    /// </summary>
    public void nerfGUN() {
        if (CurrentGun > eGun.Single) {
            CurrentGun--;
        }
    }
}

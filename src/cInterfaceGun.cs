/*
 * Base for player guns: subclasses override shoot, and Start caches the AudioSource they play.
 */
using A;
using UnityEngine;
using UnityEngine.UI;

public abstract class cInterfaceGun : MonoBehaviour {
    public float Time;

    public int Cost;

    protected AudioSource Audio;

    public virtual void shoot() { }

    public void Start() {
        Audio = gameObject.GetComponent<AudioSource>();
    }
}

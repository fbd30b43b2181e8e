using UnityEngine;

/// <summary>
/// Gives the one T of the running scene through instance. Set in Awake, so the newest object wins;
/// once it is destroyed Unity's == makes instance compare as null.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviourSingleton<T> {
    public static T instance;

    // Awake, not Start: the subclasses declare their own private Start.
    protected virtual void Awake() {
        instance = (T)this;
    }
}

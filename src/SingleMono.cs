/*
 * Each Awake overwrites Instance, so the last awakened object wins.
 */
using UnityEngine;


public class SingleMono<T> : MonoBehaviour where T : MonoBehaviour {
    public static T Instance { get; private set; }

    protected virtual void Awake() {
        Instance = this as T;
    }
}

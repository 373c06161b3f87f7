/*
 * Keeps a single instance alive across scenes. At startup it logs errors for an unset package name
 * or a missing game interface, and quits when AppManager.CheckPackage fails.
 */
using System;
using UnityEngine;

public class ApplicationCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if ("test".Equals(MyApploction.packageName))
        {
            Debug.LogError("Package Name Not Set");
        }
        if (GameInterface.gameInterface==null)
        {
            Debug.LogError("GameInterface Not Set");
        }
        if (!AppManager.CheckPackage())
        {
            Application.Quit();
        }
    }

    public static GameObject Instance = null;

    private void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys its own GameObject.
        if (Instance == null)
        {
            Instance = this.gameObject;
            DontDestroyOnLoad(this.transform.gameObject);

        }
        else
        {
            Destroy(this.transform.gameObject);
        }
    }
}

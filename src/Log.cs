/*
 * On-screen log: each BugLog call appends a new line to a buffer and shows the whole buffer in a
 * UI Text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class Log : MonoBehaviour {
    public static Log Instance;
    public Text text;
    public StringBuilder sb;
	// Use this for initialization
	void Awake () {
        Instance = this;
        sb = new StringBuilder();
	}
    public void BugLog(string str)
    {
        if(Instance == null)
        {
            return;
        }
        sb.Append("\n"+str);
        text.text = sb.ToString();
    }
}

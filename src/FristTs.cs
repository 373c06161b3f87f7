/*
 * A popup that pauses the game on Start; its OK button destroys the popup and plays the pause
 * animation, which resumes the game when it finishes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FristTs : MonoBehaviour 
{

	public Button btnOk;
    private static Action rs;

	// Use this for initialization
	void Start () 
	{
		btnOk.onClick.AddListener(Close);
       PauseViewPresenter.Instance.Pause();
	}


	private void Close()
	{
	    Destroy(this.gameObject);
        PauseViewPresenter.Instance.pauseAni.Show(()=>{PauseViewPresenter.Instance.Resume();});
	}
}

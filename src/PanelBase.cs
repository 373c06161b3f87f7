/*
 * Generic base for UI panels that keeps a static Instance per panel type and wraps Button clicks
 * into the delegate types declared here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public delegate void RegisterNull();
public delegate void RegisterBool(bool b);
public delegate void RegisterName(string name);
public delegate void RegisterNum(int num);
public delegate void RegisterGameObj(GameObject go);
public delegate void RegisterString(string str);
public delegate void RegisterButton(Button btn);
public delegate void RegisterFloat(float value);
public delegate void RegisterSort(string sort);
public delegate void RegisterRight(string c,int num,int n,float p);

public class PanelBase<T> : MonoBehaviour {
	/// <summary>
	/// There is one static per closed type T, so PanelBase&lt;MapViewPresenter&gt;.Instance and
	/// PanelBase&lt;CarsViewPresenter&gt;.Instance are separate; the last panel of a type to run
	/// Awake wins.
	/// </summary>
	public static T Instance;
	public GameObject UIGameObject;
	/// <summary>
	/// Subclasses that override Awake must call base.Awake, as CarsViewPresenter does, or Instance
	/// stays unset.
	/// </summary>
	protected virtual void Awake ()
	{
		Instance = GetComponent<T> ();
	}
	public void RegisterBtn(Button btn,RegisterGameObj register,GameObject go)
	{
		btn.onClick.AddListener (delegate (){
			register.Invoke (go);
		});
	}
	public void RegisterBtn(Button btn,RegisterNull register)
	{
		btn.onClick.AddListener (delegate(){
			register.Invoke();
		});
	}
	public void RegisterBtn(Button btn,RegisterName register)
	{
		btn.onClick.AddListener (delegate(){
			// The button's name is read at click time and passed to the handler.
			register.Invoke (btn.name);
		});
	}
	public void RegisterBtn(Button btn,RegisterNum register,int num)
	{
		btn.onClick.AddListener (delegate(){
			// num, like b in the bool overload, is captured at registration, so each click passes
			// the same value.
			register.Invoke (num);
		});
	}
	public void RegisterBtn(Button btn,RegisterBool register,bool b)
	{
		btn.onClick.AddListener (delegate(){
			register.Invoke (b);
		});
	}
	public void RegisterBtn(Button btn,RegisterButton register)
	{
		btn.onClick.AddListener (delegate(){
			register.Invoke (btn);
		});
	}


}

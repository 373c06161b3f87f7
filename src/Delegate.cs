using UnityEngine;
using UnityEngine.UI;

public delegate void RegisterNull();
public delegate void RegisterGameObj(GameObject go);
public delegate void RegisterButton(Button btn);
public delegate void RegisterBool(bool b);
public delegate void RegisterName(string btnName);
public delegate void RegisterNum(int num);

// Stand-in for the Facebook plug-in: the share button, which prints.
using UnityEngine;

public class FBLoginButton
{
	public static FBLoginButton Obj = new FBLoginButton();

	public void extClick(string action)
	{
		Debug.Log("Facebook: " + action);
	}
}

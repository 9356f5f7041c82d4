// Stand-in for the Facebook plug-in: the MiniJSON namespace that the scripts name, and the share button, which prints.
using UnityEngine;

namespace Facebook.MiniJSON
{
	static class Json
	{
	}
}

public class FBLoginButton
{
	public static FBLoginButton Obj = new FBLoginButton();

	public void extClick(string action)
	{
		Debug.Log("Facebook: " + action);
	}
}

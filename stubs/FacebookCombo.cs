// Stand-in for the social sharing plug-in (a sign-in service): nothing is posted.
using System.Collections.Generic;
using UnityEngine;

public static class FacebookCombo
{
	/// <summary>Host-side: the last parameters shared.</summary>
	public static Dictionary<string, object> lastShared;

	/// <summary>Keeps the parameters where a test can read them, and prints them.</summary>
	public static void showFacebookShareDialog(Dictionary<string, object> parameters)
	{
		lastShared = parameters;
		foreach (KeyValuePair<string, object> p in parameters) Debug.Log("share " + p.Key + ": " + p.Value);
	}
}

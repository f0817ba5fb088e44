// Stand-in for the Facebook SDK's FB class, not the real Facebook SDK. It records the calls and
// talks to no one: Init completes, nobody is logged in, and requests get no answer.
using System.Collections.Generic;
using Facebook;
using UnityEngine;

public static class FB
{
	public static readonly List<string> Calls = new List<string>();

	public static bool IsLoggedIn { get { return false; } }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		Calls.Add("Init");
		if (onInitComplete != null)
			onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		Calls.Add("Login " + scope);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		Calls.Add("API " + method + " " + query);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
	{
		Calls.Add("API " + method + " " + query);
	}

	public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		Calls.Add("AppRequest " + message);
	}
}

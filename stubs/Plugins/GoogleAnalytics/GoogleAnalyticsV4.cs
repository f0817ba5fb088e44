// Stand-in for GoogleAnalyticsV4 (Google Analytics plug-in), not the real plug-in.
// It records the calls and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string androidTrackingCode;
	public string productName;
	public string bundleIdentifier;
	public string bundleVersion;

	public readonly List<string> Calls = new List<string>();

	public void InitializeTracker()
	{
		Calls.Add("InitializeTracker " + androidTrackingCode);
	}

	public void StartSession()
	{
		Calls.Add("StartSession");
	}

	public void StopSession()
	{
		Calls.Add("StopSession");
	}

	public void DispatchHits()
	{
		Calls.Add("DispatchHits");
	}

	public void SetUserIDOverride(string userID)
	{
		Calls.Add("SetUserIDOverride " + userID);
	}

	public void LogScreen(string title)
	{
		Calls.Add("LogScreen " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Calls.Add(string.Format("LogEvent {0} {1} {2} {3}", eventCategory, eventAction, eventLabel, value));
	}
}

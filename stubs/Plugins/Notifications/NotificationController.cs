// Stand-in for the local-notification plug-in's NotificationController, not the real plug-in.
// It keeps the scheduled notifications by id and shows nothing.
using System.Collections.Generic;
using UnityEngine;

public static class NotificationController
{
	public static readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();

	public static void Initialize()
	{
	}

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		Scheduled[id] = string.Format("{0}s {1}: {2}", delay, title, message);
	}

	public static void CancelNotification(int id)
	{
		Scheduled.Remove(id);
	}
}

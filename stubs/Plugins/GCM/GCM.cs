// Stand-in for the GCM push plug-in's GCM class, not the real plug-in. No device is registered.
public static class GCM
{
	public static bool IsRegistered()
	{
		return false;
	}

	public static string GetRegistrationId()
	{
		return string.Empty;
	}
}

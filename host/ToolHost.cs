// The battle tool's start (ToolUI): not written yet.
public static class ToolHost
{
	public static bool Run(HostOptions options)
	{
		return false;
	}
}

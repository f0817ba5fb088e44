// Stand-in for the Facebook SDK's FBResult, not the real Facebook SDK.
public class FBResult
{
	public string Text { get; internal set; }
}

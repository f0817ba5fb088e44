// Stand-in for Facebook.HttpMethod (Facebook SDK), not the real Facebook SDK.
namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}
}

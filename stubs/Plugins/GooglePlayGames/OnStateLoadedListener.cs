// Stand-in for GooglePlayGames.BasicApi.OnStateLoadedListener (Google Play Games plug-in), not the real plug-in.
namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
	}
}

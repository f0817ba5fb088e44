// Stand-in for GooglePlayGames.BasicApi.Multiplayer.Invitation (Google Play Games plug-in), not the real plug-in.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}

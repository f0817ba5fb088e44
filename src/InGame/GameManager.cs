namespace InGame
{
	/// <summary>
	/// The game manager component of the Resources prefab Manager/GameManager, which the app
	/// instantiates at start. It runs GameManagerInterface as it is.
	/// </summary>
	public class GameManager : GameManagerInterface
	{
		/// <summary>
		/// The registered manager, for callers outside the singleton.
		/// </summary>
		public static new GameManagerInterface instance
		{
			get { return Instance; }
		}
	}
}

namespace TankWars.UI
{
	/// <summary>
	/// Each value indexes TankWarsScreenManager.ScreenNames.
	/// </summary>
	public enum ScreenID
	{
		START_SCREEN = 1,
		GAMEPLAY_SCREEN = 2,
		MULTIPLAYER_GAMEOVER_SCREEN = 11,
	}
}

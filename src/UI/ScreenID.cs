namespace TankWars.UI
{
	public enum ScreenID
	{
		START_SCREEN = 1,
		GAMEPLAY_SCREEN = 2,
		MULTIPLAYER_GAMEOVER_SCREEN = 11,
	}
}

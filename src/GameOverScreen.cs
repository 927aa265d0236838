using TankWars.UI;

public class GameOverScreen : TankWars.UI.Screen
{
	public void OnContinuePressed()
	{
		GameEvents.SendResetGameEvent();
		TankWarsScreenManager.ReplaceScreen(ScreenID.START_SCREEN, false);
	}
}

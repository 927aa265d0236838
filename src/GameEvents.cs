public static class GameEvents
{
	public static event System.Action StartGame;
	public static event System.Action ResetGame;
	public static event System.Action TerrainGenerated;
	public static event System.Action LevelComplete;
	public static event System.Action<ShellCollectable> ShellCollected;
	public static event System.Action<Tank> PlayerDeath;

	public static void SendStartGameEvent()
	{
		if (GameEvents.StartGame != null)
		{
			GameEvents.StartGame();
		}
	}

	public static void SendResetGameEvent()
	{
		if (GameEvents.ResetGame != null)
		{
			GameEvents.ResetGame();
		}
	}

	public static void SendTerrainGeneratedEvent()
	{
		if (GameEvents.TerrainGenerated != null)
		{
			GameEvents.TerrainGenerated();
		}
	}

	public static void SendLevelCompleteEvent()
	{
		if (GameEvents.LevelComplete != null)
		{
			GameEvents.LevelComplete();
		}
	}

	public static void SendShellCollectedEvent(ShellCollectable shell)
	{
		if (GameEvents.ShellCollected != null)
		{
			GameEvents.ShellCollected(shell);
		}
	}

	public static void SendPlayerDeathEvent(Tank tank)
	{
		if (GameEvents.PlayerDeath != null)
		{
			GameEvents.PlayerDeath(tank);
		}
	}
}

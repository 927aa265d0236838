/*
 * Fills the name field from the player tank, shows the level counting from 1, writes name edits
 * back to the tank and starts gameplay when Play is pressed.
 */
using Core.Utils;
using TankWars.UI;
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : TankWars.UI.Screen
{
	[SerializeField]
	private InputField m_input;

	[SerializeField]
	private Text m_levelUI;

	private PlayerTank m_player;

	protected override void Start()
	{
		base.Start();
		m_player = FindObjectOfType<PlayerTank>();
		m_input.text = m_player.GetName();
		m_levelUI.text = "Level " + (TerrainGenerator.Instance.GetLevelNumber() + 1);
	}

	public void OnInputChanged()
	{
		m_player.SetName(m_input.text);
	}

	public void OnPlayPressed()
	{
		// The gameplay screen goes up before the start event that lets the tanks move.
		TankWarsScreenManager.ReplaceScreen(ScreenID.GAMEPLAY_SCREEN, false);
		GameEvents.SendStartGameEvent();
	}
}

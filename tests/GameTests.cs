/*
 * Drives the game end to end by stepping whole engine frames and delivering the trigger and
 * collision messages the stub physics never raises, then checks scene objects, singletons and
 * saved prefs. Each test gets a fresh instance whose constructor wipes the engine and PlayerPrefs
 * and rebuilds the scene, keeping the player and the death-zone collider. Helpers press Play,
 * press Fire, step frames or make a tank fall, and results are read back through the same static
 * managers.
 */
using System.Linq;
using Core.Ads;
using Core.Events;
using EvrarioRequests;
using FenvaDex;
using TankWars.UI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using Screen = TankWars.UI.Screen;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	private PlayerTank m_player;
	private Collider m_deathZone;

	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every test; clearing
	/// comes first so no old objects are found.
	/// </summary>
	public GameTests()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		TankWarsScreenManager.SeasonalScreenNames = new string[12];
		(m_player, m_deathZone) = Program.BuildScene();
	}

	static Tank[] Tanks()
	{
		return TankManager.Instance.GetTanks();
	}

	static StartScreen Play()
	{
		StartScreen start = (StartScreen)TankWarsScreenManager.PushScreen(ScreenID.START_SCREEN);
		Frames(1);
		start.OnPlayPressed();
		return start;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(Program.FRAME);
		}
	}

	static void Fire()
	{
		Input.PressButton("Fire1");
		Frames(1);
	}

	/// <summary>
	/// The stub physics detects no contacts, so a fall is simulated by sending the trigger message
	/// with the zone's collider.
	/// </summary>
	void Fall(Tank tank)
	{
		tank.gameObject.SendMessage("OnTriggerEnter", m_deathZone);
	}

	static string[] Screens()
	{
		return Object.FindObjectsOfType<Screen>().Select(s => s.gameObject.name).ToArray();
	}

	[Fact]
	public void ArenaIsBuiltFromTheLevelPicture()
	{
		Frames(1);
		Cube[] cubes = Object.FindObjectsOfType<Cube>();
		Assert.Equal(48, cubes.Length);
		Assert.Equal(28, cubes.Count(c => c.transform.localPosition.y == 0.5f));
		Assert.All(cubes.Where(c => c.transform.localPosition.y == 0.0f), c => Assert.Equal("floor", c.meshRenderer.material.name));
		Assert.Equal(new Vector3(3, 1, 2), Object.FindObjectOfType<NavMeshSurface>().transform.localScale);
		Assert.Equal(new Vector2(4, 3), TerrainGenerator.Instance.GetSize());
	}

	[Fact]
	public void WonRoundsAndFourResetsAdvanceTheLevelThroughRepeatingPictures()
	{
		Frames(1);
		GameEvents.SendLevelCompleteEvent();
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		// Resets 1 to 3 keep terrain level 1 at size 5 by 2.5; reset 4 gives level 2 at 4 by 3,
		// the starting arena's size, which again yields 48 cubes after a frame.
		for (int reset = 1; reset <= 4; reset++)
		{
			GameEvents.SendResetGameEvent();
			Assert.Equal(reset < 4 ? 1 : 2, TerrainGenerator.Instance.GetLevelNumber());
			Assert.Equal(reset < 4 ? new Vector2(5, 2.5f) : new Vector2(4, 3), TerrainGenerator.Instance.GetSize());
		}
		Frames(1);
		Assert.Equal(48, Object.FindObjectsOfType<Cube>().Length);
	}

	[Fact]
	public void TanksTakeEachSpawnPointOnceThenTheOrigin()
	{
		Frames(1);
		Assert.Equal(3, Tanks().Select(t => t.transform.position).Where(p => p.y == 0.5f).Distinct().Count());
		// Three distinct spawn positions are used first; regenerating without a reset sends every
		// tank to the origin, and a reset hands out points again.
		GameEvents.SendTerrainGeneratedEvent();
		Assert.All(Tanks(), t => Assert.Equal(Vector3.zero, t.transform.position));
		GameEvents.SendResetGameEvent();
		Assert.Equal(3, Tanks().Select(t => t.transform.position).Where(p => p.y == 0.5f).Distinct().Count());
	}

	[Fact]
	public void ShellPoolLiesInsideTheArenaAndRefillsToHalf()
	{
		Assert.Null(ShellManager.Instance.GetNearestShell(m_player));
		Frames(1);
		ShellCollectable[] shells = Object.FindObjectsOfType<ShellCollectable>();
		Assert.Equal(4, shells.Length);
		Assert.All(shells, s => Assert.True(System.Math.Abs(s.transform.position.x) <= 1.0f && System.Math.Abs(s.transform.position.z) <= 0.5f));
		Assert.Same(shells.OrderBy(s => Vector3.Distance(s.transform.position, m_player.transform.position)).First(), ShellManager.Instance.GetNearestShell(m_player));
		// Collected shells stay in the scene and are counted: after two pickups two of four are
		// free and none spawns, after the third only one is free and a new shell makes 5.
		GameEvents.SendShellCollectedEvent(shells[0]);
		GameEvents.SendShellCollectedEvent(shells[1]);
		Assert.Equal(4, Object.FindObjectsOfType<ShellCollectable>().Length);
		GameEvents.SendShellCollectedEvent(shells[2]);
		Assert.Equal(5, Object.FindObjectsOfType<ShellCollectable>().Length);
	}

	[Fact]
	public void InputDrivesThePlayerOnlyAfterPlayAndWhileAlive()
	{
		Frames(1);
		Vector3 start = m_player.transform.position;
		// Input held before Play moves nothing; after Play the same axis drives the player forward
		// along z.
		Input.SetAxis("Vertical", 1.0f);
		Frames(5);
		Assert.Equal(start, m_player.transform.position);
		Play();
		Frames(5);
		Assert.True(m_player.transform.position.z > start.z);
		// After the fall the velocity stays fixed over later frames though the axis is still held.
		Fall(m_player);
		Vector3 velocity = m_player.body.velocity;
		Frames(5);
		Assert.Equal(velocity, m_player.body.velocity);
	}

	[Fact]
	public void FiringLaunchesAShellFromTheFirererThenWaitsForTheCooldown()
	{
		Play();
		m_player.SizeUp(Tanks()[1]);
		Fire();
		Shell shell = Object.FindObjectOfType<Shell>();
		Assert.Equal(m_player.transform.localScale, shell.transform.localScale);
		Assert.Equal(10.25f, shell.body.velocity.z, 3);
		Assert.True(Vector3.Distance(m_player.transform.position + new Vector3(0, 0.5f, 1.205f), shell.transform.position) < 1e-4f);
		// The press 46 frames after the first fires nothing and the one 52 frames after fires, so
		// the cooldown ends between those counts.
		Frames(45);
		Fire();
		Frames(5);
		Assert.Single(Object.FindObjectsOfType<Shell>());
		Fire();
		Assert.Equal(2, Object.FindObjectsOfType<Shell>().Length);
	}

	[Fact]
	public void TanksCarryAtMostThreeShellsStackedAbove()
	{
		Frames(1);
		ShellCollectable[] shells = Object.FindObjectsOfType<ShellCollectable>();
		foreach (ShellCollectable shell in shells)
		{
			m_player.gameObject.SendMessage("OnTriggerEnter", shell.GetComponent<Collider>());
		}
		// Only three of the four offered shells are carried; the third sits 3 units up with its
		// collider off, the refused fourth keeps its collider, and the refill again makes 5.
		Assert.Equal(3, m_player.numShells);
		Assert.Equal(m_player.transform.position + new Vector3(0, 3, 0), shells[2].transform.position);
		Assert.False(shells[2].GetComponent<Collider>().enabled);
		Assert.True(shells[3].GetComponent<Collider>().enabled);
		Assert.Equal(5, Object.FindObjectsOfType<ShellCollectable>().Length);
	}

	[Fact]
	public void KnockOutsGrowTheLastHitterAndAPlayerWhoHitWithinThreeSeconds()
	{
		Play();
		Tank[] tanks = Tanks();
		Fire();
		Shell shell = Object.FindObjectOfType<Shell>();
		// The player's shell hit and tanks[2] as last hitter both earn credit for this knock-out.
		shell.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = tanks[1].gameObject });
		tanks[1].SetLastHitBy(tanks[2]);
		Fall(tanks[1]);
		Assert.True(tanks[1].IsDead());
		Assert.Equal(new[] { 1.5f, 1.5f }, new[] { m_player.level, tanks[2].level });
		Assert.Equal(Vector3.one * 1.25f, m_player.transform.localScale);

		shell.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = tanks[2].gameObject });
		// After 151 frames the player's earlier hit no longer counts, so only the last hitter,
		// tanks[1], grows.
		Frames(151);
		tanks[2].SetLastHitBy(tanks[1]);
		Fall(tanks[2]);
		Assert.Equal(new[] { 1.5f, 1.75f }, new[] { m_player.level, tanks[1].level });

		// After the reset tanks[1] is at 1.0 and gains nothing from tanks[2]'s fall, though its
		// last-hitter record was set before the reset; a new hit by the old shell still credits
		// the player.
		GameEvents.SendResetGameEvent();
		Fall(tanks[2]);
		Assert.Equal(1.0f, tanks[1].level);
		shell.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = tanks[1].gameObject });
		Fall(tanks[1]);
		Assert.Equal(1.5f, m_player.level);
	}

	[Fact]
	public void LastTankStandingWinsOnlyWhileThePlayerLives()
	{
		Play();
		Tank[] tanks = Tanks();
		// Two tanks remain after this fall, so there is no game-over screen; when tanks[2] also
		// falls the player is alone and wins, which stores level 1.
		Fall(tanks[1]);
		Assert.Null(Object.FindObjectOfType<GameOverScreen>());
		Fall(tanks[2]);
		Assert.NotNull(Object.FindObjectOfType<GameOverScreen>());
		Assert.Equal(1, PlayerPrefs.GetInt("level"));

		Object.FindObjectOfType<GameOverScreen>().OnContinuePressed();
		Play();
		Frames(1);
		Fall(m_player);
		Fall(tanks[1]);
		Assert.Null(Object.FindObjectOfType<GameOverScreen>());
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void RankingPutsTheLivingFirstThenLevelThenNameReversed()
	{
		Frames(1);
		Tank[] tanks = Tanks();
		m_player.SetName("Ada");
		// Two size-ups put tanks[1] first; the player and tanks[2] tie on level, so names decide,
		// and a fallen tank drops to last despite its level.
		tanks[1].SizeUp(m_player);
		tanks[1].SizeUp(m_player);
		Assert.Equal(new[] { tanks[1], m_player, tanks[2] }, tanks.OrderBy(t => t));
		Fall(tanks[1]);
		Assert.Equal(new[] { m_player, tanks[2], tanks[1] }, tanks.OrderBy(t => t));
	}

	[Fact]
	public void TankManagerFindsSpawnPointsAndTheNearestTank()
	{
		Frames(1);
		Tank[] tanks = Tanks();
		Assert.Equal(Object.FindObjectsOfType<Tank>(), tanks);
		for (int i = 0; i < 3; i++)
		{
			// The player is tanks[0] at the origin, so tanks[1] is 3 away and tanks[2] 6 away.
			tanks[i].transform.position = new Vector3(i * 3, 0, 0);
		}
		SpawnPoint near = new GameObject("Near").AddComponent<SpawnPoint>();
		near.transform.position = new Vector3(1, 0, 0);
		SpawnPoint far = new GameObject("Far").AddComponent<SpawnPoint>();
		far.transform.position = new Vector3(10, 0, 0);
		TankManager.Instance.SetSpawnPoints(new[] { near, far });
		Assert.Equal(far.transform.position, TankManager.Instance.GetSpawnPoint());
		TankManager.Instance.SetSpawnPoints(new[] { near });
		Assert.Equal(Vector3.zero, TankManager.Instance.GetSpawnPoint());

		Assert.Same(tanks[1], TankManager.Instance.GetNearestTank(m_player));
		// Passing 4 skips tanks[1] at distance 3 and returns tanks[2] at 6; excluding tanks[1]
		// does the same with 2, and once tanks[2] is dead nothing qualifies.
		Assert.Same(tanks[2], TankManager.Instance.GetNearestTank(m_player, 4.0f));
		Assert.Same(tanks[2], TankManager.Instance.GetNearestTank(m_player, 2.0f, new[] { tanks[1] }));
		Fall(tanks[2]);
		Assert.Null(TankManager.Instance.GetNearestTank(m_player, 2.0f, new[] { tanks[1] }));
	}

	[Fact]
	public void ScreensAreNamedByIdAndStacked()
	{
		// The inactive placeholder is registered as a resource; replacing all screens with the id
		// below leaves it as the only screen.
		GameObject placeholder = new GameObject("Placeholder");
		placeholder.SetActive(false);
		Resources.Add("non-registered-screen", placeholder.AddComponent<Screen>().gameObject);
		Frames(1);
		TankWarsScreenManager.PushScreen(ScreenID.START_SCREEN);
		TankWarsScreenManager.PushScreen(ScreenID.GAMEPLAY_SCREEN, true);
		// A seasonal name for the gameplay id makes ReplaceScreen load the game-over resource, and
		// the start screen is gone from the result.
		TankWarsScreenManager.SeasonalScreenNames[(int)ScreenID.GAMEPLAY_SCREEN] = "Screens/GameOverScreen";
		TankWarsScreenManager.ReplaceScreen(ScreenID.GAMEPLAY_SCREEN);
		Frames(1);
		Assert.Equal(new[] { "GameplayScreen", "GameOverScreen" }, Screens());
		TankWarsScreenManager.ReplaceAllScreens((ScreenID)4);
		Frames(1);
		Assert.Equal(new[] { "Placeholder" }, Screens());
	}

	[Fact]
	public void StartScreenEditsTheNameShowsTheLevelAndPlays()
	{
		m_player.SetName("Bob");
		StartScreen start = Play();
		Assert.Equal("Bob", start.GetComponent<InputField>().text);
		Assert.Equal("Level 1", start.GetComponent<Text>().text);
		start.GetComponent<InputField>().text = "Ada";
		start.OnInputChanged();
		Assert.Equal("Ada", m_player.GetName());
		// A frame after Play only the gameplay screen remains, and this press already launches a
		// shell.
		Fire();
		Assert.Equal(new[] { "GameplayScreen" }, Screens());
		Assert.NotNull(Object.FindObjectOfType<Shell>());
	}

	[Fact]
	public void ContinueResetsTheRoundAndShowsTheStartScreen()
	{
		Play();
		Tank[] tanks = Tanks();
		Fall(tanks[1]);
		m_player.SizeUp(tanks[1]);
		Fall(tanks[2]);
		Frames(1);
		Object.FindObjectOfType<GameOverScreen>().OnContinuePressed();
		Frames(1);
		Assert.All(tanks, t => Assert.False(t.IsDead()));
		Assert.Equal(1.0f, m_player.level);
		Assert.Equal(new[] { "StartScreen" }, Screens());
		// The win stored level 1 and the screen shows it plus one, just as it showed Level 1 with
		// nothing stored.
		Assert.Equal("Level 2", Object.FindObjectOfType<StartScreen>().GetComponent<Text>().text);
	}

	[Fact]
	public void ABTestCellChoosesTheFirstCodeThenTheClickedOne()
	{
		ABTestSelectionCell cell = Program.BuildABTestCell();
		cell.Initialise("shop", new[] { "A", "B", "C" });
		// Before any click the first code is selected; the selected option is green and the rest
		// white, and an empty list selects nothing.
		Assert.Equal("A", cell.GetSelectedCode());
		Assert.Equal(Color.green, cell.transform.GetChild(0).GetComponent<Image>().color);
		cell.transform.GetChild(1).GetComponent<ABTestOptionItem>().OnSelected();
		Assert.Equal("B", cell.GetSelectedCode());
		Assert.Equal(new[] { Color.white, Color.green, Color.white }, Enumerable.Range(0, 3).Select(i => cell.transform.GetChild(i).GetComponent<Image>().color));
		ABTestSelectionCell empty = Program.BuildABTestCell();
		empty.Initialise("shop", new string[0]);
		Assert.Null(empty.GetSelectedCode());
	}

	[Fact]
	public void ConsentsReachTheBackend()
	{
		GDPR.stored.Clear();
		GDPRServer server = new GDPRServer();
		server.UpdateGDPRAgreed("gdpr-2", true, 10);
		server.UpdatePrivacyPolicyAgreed("privacy-3", false, 20);
		// true becomes consented and false refused, with the device time passed through unchanged.
		Assert.Equal(new[] { "gdpr-2 consented 10", "privacy-3 refused 20" }, GDPR.stored.Select(e => e.consentID + " " + e.status + " " + e.deviceTime));
	}

	[Fact]
	public void ReplayStaysOffAndReportsItsTaps()
	{
		System.IO.StringWriter output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		Assert.False(EveryplayManager.Instance.StartRecording());
		EveryplayManager.Instance.SendReplayPressedAnalyticEvent("button");
		EveryplayManager.Instance.SendUploadAnalyticEvent("share", 42);
		Assert.Equal("analytics replay_moment_clicked: method = button\nanalytics replay_moment_shared: method = share, video_id = 42\n", output.ToString());
	}

	[Fact]
	public void CurrencyUpdatesReachListeners()
	{
		// Sending with no listener attached must not fail, and the later listener sees only 250.
		CurrencyEvents.SendEventCurrencyUpdate(1);
		int received = 0;
		System.Action<int> listener = value => received = value;
		CurrencyEvents.CurrencyUpdated += listener;
		CurrencyEvents.SendEventCurrencyUpdate(250);
		// The event is static, so the listener is removed before other tests run.
		CurrencyEvents.CurrencyUpdated -= listener;
		Assert.Equal(250, received);
	}

	[Fact]
	public void AdPlacementFormatsItsNameRewardAndAmount()
	{
		// ToString joins the two names and the amount with " : ".
		Assert.Equal("a : b : 5", new AdPlacement("a", "b", 5).ToString());
	}
}

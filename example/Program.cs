using System.Linq;
using System.Reflection;
using Core.Ads;
using Core.Events;
using FenvaDex;
using TankWars.UI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static System.Console;
using Screen = TankWars.UI.Screen;

// The host's part: builds the scene and prefabs that Unity would load, then plays a round
// through the game's own code.
public static class Program
{
	public const float FRAME = 0.02f;

	// Builds the scene; returns the player and the death zone's trigger.
	public static (PlayerTank player, Collider deathZone) BuildScene()
	{
		GameObject start = Inactive("StartScreen");
		Resources.Add("Screens/StartScreen", With<StartScreen>(start, "m_input", start.AddComponent<InputField>(), "m_levelUI", start.AddComponent<Text>()).gameObject);
		Resources.Add("Screens/GameplayScreen", With<Screen>(Inactive("GameplayScreen")).gameObject);
		Resources.Add("Screens/GameOverScreen", With<GameOverScreen>(Inactive("GameOverScreen")).gameObject);
		GameObject shell = Inactive("Shell");
		shell.AddComponent<Rigidbody>();
		shell.AddComponent<Collider>();
		GameObject collectable = Inactive("ShellCollectable");
		collectable.AddComponent<Collider>().isTrigger = true;

		Place<TerrainGenerator>(Inactive("TerrainGenerator"),
			"m_cubePrefab", Cube("FloorCube"), "m_cubeWallPrefab", Cube("WallCube"), "m_emptySpace", Cube("EmptySpace"),
			"m_patterns", new Sprite[]
			{
				Pattern("  ####  ", "##.S..##", "#......#", "#.S..S.#", "##....##", "  ####  "),
				Pattern("##########", "#.S.. .S.#", "#........#", "#..S..S..#", "##########"),
			},
			"m_colourTable", new TerrainGenerator.ColorToMaterial[]
			{
				new TerrainGenerator.ColorToMaterial { color = new Color(0, 0, 0), material = new Material { name = "floor" } },
				new TerrainGenerator.ColorToMaterial { color = Color.magenta, material = new Material { name = "wall" } },
			},
			"m_navMeshSurface", new GameObject("NavMeshSurface").AddComponent<NavMeshSurface>());
		Place<TankSettings>(Inactive("TankSettings"), "shellPrefab", shell.AddComponent<Shell>());
		Place<ShellManager>(Inactive("ShellManager"), "m_shellPrefab", collectable.AddComponent<ShellCollectable>(), "m_startingNumber", 4);
		Place<ScreenManager>(Inactive("ScreenManager"));
		PlayerTank player = Tank<PlayerTank>("Player");
		Tank<Tank>("Tank 1");
		Tank<Tank>("Tank 2");
		Place<TankManager>(Inactive("TankManager"));
		GameObject deathZone = Inactive("DeathZone");
		deathZone.tag = "DeathZone";
		Place<Collider>(deathZone, "isTrigger", true);
		Place<EveryplayManager>(Inactive("EveryplayManager"));
		return (player, deathZone.GetComponent<Collider>());
	}

	// An A/B test cell whose option prefab carries its background and label.
	public static ABTestSelectionCell BuildABTestCell()
	{
		GameObject option = Inactive("ABTestOption");
		With<ABTestOptionItem>(option, "m_background", option.AddComponent<Image>(), "m_text", option.AddComponent<Text>());
		GameObject cell = Inactive("ABTestCell");
		return Place<ABTestSelectionCell>(cell, "m_prefabOption", option, "m_testName", cell.AddComponent<Text>(), "m_optionItemRoot", cell.transform);
	}

	static T Tank<T>(string name) where T : Tank, new()
	{
		GameObject go = Inactive(name);
		go.AddComponent<Rigidbody>();
		Transform turret = new GameObject("Turret").transform;
		turret.SetParent(go.transform);
		Transform firerer = new GameObject("ShellFirerer").transform;
		firerer.SetParent(turret);
		firerer.localPosition = new Vector3(0.0f, 0.5f, 1.0f);
		return Place<T>(go, "m_turret", turret, "m_shellFirerer", firerer);
	}

	static Cube Cube(string name)
	{
		GameObject go = Inactive(name);
		go.tag = "Cube";
		go.layer = LayerMask.NameToLayer("Terrain");
		go.transform.localScale = Vector3.one * 0.5f;
		go.AddComponent<Collider>();
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<Cube>();
	}

	// A level picture from text rows, top row first: '#' wall, ' ' empty, 'S' spawn, '.' floor.
	static Sprite Pattern(params string[] rows)
	{
		Color spawn = new Color(128 / 255.0f, 128 / 255.0f, 128 / 255.0f);
		Texture2D texture = new Texture2D(rows[0].Length, rows.Length);
		texture.SetPixels(rows.Reverse().SelectMany(row => row.Select(c =>
			c == '#' ? Color.magenta : c == ' ' ? Color.white : c == 'S' ? spawn : new Color(0, 0, 0))).ToArray());
		return Sprite.Create(texture);
	}

	// Prefabs are inactive objects that are only copied; scene objects wake once their fields are set.
	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static T Place<T>(GameObject go, params object[] fields) where T : Component, new()
	{
		T component = With<T>(go, fields);
		go.SetActive(true);
		return component;
	}

	// Adds a component and sets its serialized fields by name, as Unity's scene loader does.
	static T With<T>(GameObject go, params object[] fields) where T : Component, new()
	{
		T component = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
		{
			FieldInfo field = null;
			for (System.Type type = typeof(T); field == null; type = type.BaseType)
			{
				field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			field.SetValue(component, fields[i + 1]);
		}
		return component;
	}

	public static void Main()
	{
		Random.InitState(1);
		var (player, deathZone) = BuildScene();
		Engine.Frame(FRAME);
		Tank[] tanks = TankManager.Instance.GetTanks();
		WriteLine("Arena built from level picture 1: " + Arena() + "; " + Object.FindObjectsOfType<ShellCollectable>().Length + " shells laid out");

		StartScreen start = (StartScreen)TankWarsScreenManager.PushScreen(ScreenID.START_SCREEN);
		Engine.Frame(FRAME);
		WriteLine("Start screen: \"" + start.GetComponent<Text>().text + "\", name \"" + start.GetComponent<InputField>().text + "\"");
		start.GetComponent<InputField>().text = "Ada";
		start.OnInputChanged();
		WriteLine("Name typed: the player is " + player.GetName());
		start.OnPlayPressed();
		Engine.Frame(FRAME);
		WriteLine("Play: " + Object.FindObjectOfType<Screen>().gameObject.name + " shown, the game starts");

		Vector3 from = player.transform.position;
		Input.SetAxis("Vertical", 1.0f);
		for (int i = 0; i < 25; i++)
		{
			Engine.Frame(FRAME);
		}
		Input.SetAxis("Vertical", 0.0f);
		WriteLine("Vertical held 25 frames: the player drives from " + from + " to " + player.transform.position);

		Input.PressButton("Fire1");
		Engine.Frame(FRAME);
		Shell shell = Object.FindObjectOfType<Shell>();
		WriteLine("Fire1: a shell flies from " + shell.transform.position + " at " + shell.body.velocity);
		Input.PressButton("Fire1");
		Engine.Frame(FRAME);
		WriteLine("Fire1 again at once: still " + Object.FindObjectsOfType<Shell>().Length + " shell, the cooldown refuses");

		for (int i = 0; i < 3; i++)
		{
			player.gameObject.SendMessage("OnTriggerEnter", ShellManager.Instance.GetNearestShell(player).GetComponent<Collider>());
		}
		int pool = Object.FindObjectsOfType<ShellCollectable>().Count(s => s.GetComponent<Collider>().enabled);
		WriteLine("Three shells touched: the player carries " + player.numShells + ", the pool is refilled to " + pool);

		shell.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = tanks[1].gameObject });
		tanks[1].gameObject.SendMessage("OnTriggerEnter", deathZone);
		WriteLine("The shell hits " + tanks[1].gameObject.name + ", which falls into the death zone: the player grows to level " + player.level);
		tanks[2].gameObject.SendMessage("OnTriggerEnter", deathZone);
		Engine.Frame(FRAME);
		WriteLine(tanks[2].gameObject.name + " falls in too: round won, " + Object.FindObjectOfType<Screen>().gameObject.name + " shown, level " + PlayerPrefs.GetInt("level") + " saved");

		System.Array.Sort(tanks);
		WriteLine("Ranking: " + string.Join(", ", tanks.Select(t => t.gameObject.name + " (level " + t.level + (t.IsDead() ? ", dead)" : ")"))));

		Object.FindObjectOfType<GameOverScreen>().OnContinuePressed();
		Engine.Frame(FRAME);
		WriteLine("Continue: arena rebuilt from level picture 2: " + Arena() + "; start screen says \"" + Object.FindObjectOfType<StartScreen>().GetComponent<Text>().text + "\"");

		ABTestSelectionCell cell = BuildABTestCell();
		cell.Initialise("shop_layout", new string[] { "A", "B", "C" });
		Transform options = cell.transform;
		options.GetChild(1).GetComponent<ABTestOptionItem>().OnSelected();
		WriteLine("A/B test " + cell.GetABTest() + ": B clicked, " + cell.GetSelectedCode() + " chosen, backgrounds "
			+ string.Join(" ", Enumerable.Range(0, options.childCount).Select(i => ColorUtility.ToHtmlStringRGB(options.GetChild(i).GetComponent<Image>().color))));

		GDPRServer server = new GDPRServer();
		server.UpdateGDPRAgreed("gdpr-2", true, 1765620000);
		server.UpdatePrivacyPolicyAgreed("privacy-3", false, 1765620060);

		WriteLine("Replay recording starts: " + EveryplayManager.Instance.StartRecording());
		EveryplayManager.Instance.SendReplayPressedAnalyticEvent("button");
		EveryplayManager.Instance.SendUploadAnalyticEvent("button", 42);

		CurrencyEvents.CurrencyUpdated += value => WriteLine("Currency listener gets " + value);
		CurrencyEvents.SendEventCurrencyUpdate(250);

		WriteLine("Ad placement: " + new AdPlacement("rewarded_video", "coins", 5));
	}

	static string Arena()
	{
		Vector2 size = TerrainGenerator.Instance.GetSize();
		return Object.FindObjectsOfType<Cube>().Length + " cubes, " + size.x + " x " + size.y + " units, tanks placed at "
			+ string.Join(" ", TankManager.Instance.GetTanks().Select(t => t.transform.position));
	}
}

/*
 * Builds each level's arena from a pattern sprite, placing one cube per pixel, then bakes the nav
 * mesh. The level and the try count persist in PlayerPrefs. Reload reads the level, picks a
 * pattern, sizes the nav surface and generates the terrain. A reset destroys the old cubes, counts
 * a try and reloads, and completing a level advances the saved level.
 */
using Core.Utils;
using UnityEngine;
using UnityEngine.AI;
using System.Linq;
using System.Collections.Generic;

public class TerrainGenerator : MonoSingleton<TerrainGenerator>
{
	[System.Serializable]
	public class ColorToMaterial
	{
		public Color color;
		public Material material;
	}

	const float CUBE_SIZE = 0.5f;

	[SerializeField]
	private Cube m_cubePrefab;

	[SerializeField]
	private Cube m_cubeWallPrefab;

	[SerializeField]
	private Cube m_emptySpace;

	[SerializeField]
	private Sprite[] m_patterns;

	[SerializeField]
	private ColorToMaterial[] m_colourTable;

	[SerializeField]
	private NavMeshSurface m_navMeshSurface;

	private Vector2 m_size;

	private int m_level;

	private int m_tries;

	private List<Vector3> m_spawnPoints = new List<Vector3>();

	private Dictionary<string, Material> m_materialDict = new Dictionary<string, Material>();

	protected override void Awake()
	{
		base.Awake();
		m_tries = PlayerPrefs.GetInt("tries", 0);
		for (int i = 0; i < m_colourTable.Length; i++)
		{
			// Colors are keyed by their RGB hex string, the same form GenerateTerrain reads from
			// pixels.
			m_materialDict.Add(ColorUtility.ToHtmlStringRGB(m_colourTable[i].color), m_colourTable[i].material);
		}

		GameEvents.ResetGame += GameEvents_ResetGame;
		GameEvents.LevelComplete += GameEvents_LevelComplete;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		GameEvents.ResetGame -= GameEvents_ResetGame;
		GameEvents.LevelComplete -= GameEvents_LevelComplete;
	}

	protected override void Start()
	{
		base.Start();
		Reload();
	}

	public int GetLevelNumber()
	{
		return m_level;
	}

	void GameEvents_LevelComplete()
	{
		m_level++;
		m_tries = 0;

		PlayerPrefs.SetInt("level", m_level);
		PlayerPrefs.SetInt("tries", m_tries);
	}

	void GenerateTerrain(int index)
	{
		float x = -m_size.x * 0.5f * CUBE_SIZE;
		float z = -m_size.y * 0.5f * CUBE_SIZE;

		Color[] colors = m_patterns[index].texture.GetPixels();

		m_spawnPoints.Clear();

		for (int i = 0; i < (int)m_size.y; i++)
		{
			for (int j = 0; j < (int)m_size.x; j++)
			{
				int pixel = j + i * (int)m_size.x;
				string code = ColorUtility.ToHtmlStringRGB(colors[pixel]);
				float yPos = 0.0f;

				Cube prefab = m_cubePrefab;
				if (code == "FF00FF") //Wall
				{
					prefab = m_cubeWallPrefab;
					yPos += CUBE_SIZE;
				}
				else if (code == "FFFFFF") //Empty
				{
					prefab = m_emptySpace;
					yPos += CUBE_SIZE;
				}
				else if (code == "808080") //Spawn point
				{
					// The spawn is recorded one step ahead because x advances below, so it matches
					// the cube's centre; the cell then takes the 000000 material.
					m_spawnPoints.Add(new Vector3(x + CUBE_SIZE, CUBE_SIZE, z));
					code = "000000";
				}

				// Advancing before placement shifts the grid by one cell: at width 40, x starts at
				// -10 and the first cube sits at -9.5.
				x += CUBE_SIZE;

				Cube newCube = Instantiate(prefab, transform, false);
				newCube.transform.localPosition = new Vector3(x, yPos, z);

				// Codes missing from the table keep the prefab's own material.
				if (m_materialDict.ContainsKey(code))
				{
					newCube.meshRenderer.material = m_materialDict[code];
				}
			}

			x = -m_size.x * 0.5f * CUBE_SIZE;
			z += CUBE_SIZE;
		}
		GameEvents.SendTerrainGeneratedEvent();
	}

	internal Vector3 PopSpawnPoint()
	{
		if (m_spawnPoints.Count == 0)
			return Vector3.zero;
		
		m_spawnPoints.Shuffle();
		return m_spawnPoints.Pop();
	}

	private void GameEvents_ResetGame()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.tag == "Cube")
			{
				// Destroy waits until the end of the frame, so the child indices stay stable
				// during this loop; deactivating hides the cubes at once while the new terrain is
				// built.
				transform.GetChild(i).gameObject.SetActive(false);
				Destroy(transform.GetChild(i).gameObject);
			}
		}

		m_tries++;
		// Once resets exceed three, the level advances and both values are saved.
		if (m_tries > 3)
		{
			m_tries = 0;
			m_level++;

			PlayerPrefs.SetInt("level", m_level);
			PlayerPrefs.SetInt("tries", m_tries);
		}

		System.GC.Collect();
		Reload();
	}

	private void Reload()
	{
		m_level = PlayerPrefs.GetInt("level", 0);
		// Levels cycle through the patterns, so with 5 patterns level 7 uses pattern 2.
		int index = m_level % m_patterns.Length;
		m_size = new Vector2(m_patterns[index].texture.width, m_patterns[index].texture.height);

		// The nav surface spans the grid minus one cell on each side, in world units.
		m_navMeshSurface.transform.localScale = new Vector3((m_size.x - 2) * CUBE_SIZE,
			1.0f, (m_size.y - 2) * CUBE_SIZE);

		GenerateTerrain(index);

		m_navMeshSurface.BuildNavMesh();
	}

	public Vector2 GetSize()
	{
		// World size is the pixel dimensions times the 0.5 cube size.
		return m_size * CUBE_SIZE;
	}

	protected override void Init()
	{
	}
}

/*
 * Tracks every tank and spawn point found at Init and counts survivors from the start of each
 * game. It ends the level when one tank is left and the player is still alive. It also hands out
 * spawn positions clear of tanks and finds a tank's nearest living rival.
 */
using Core.Utils;
using System.Collections.Generic;
using TankWars.UI;
using UnityEngine;

public class TankManager : MonoSingleton<TankManager>
{
	private List<Tank> m_tanks;

	private List<SpawnPoint> m_spawns;

	private int m_activeTanks;
	private bool m_gameOver;

	protected override void Init()
	{
		Tank[] tanks = FindObjectsOfType<Tank>();
		m_tanks = new List<Tank>(tanks);
		SpawnPoint[] spawns = FindObjectsOfType<SpawnPoint>();
		m_spawns = new List<SpawnPoint>(spawns);
		GameEvents.StartGame += StartGame;
		GameEvents.PlayerDeath += PlayerDeath;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		GameEvents.StartGame -= StartGame;
		GameEvents.PlayerDeath -= PlayerDeath;
	}

	void StartGame()
	{
		m_activeTanks = m_tanks.Count;
		m_gameOver = false;
	}

	void PlayerDeath(Tank tank)
	{
		m_activeTanks--;
		if (tank.IsPlayer())
			m_gameOver = true;

		// The level completes only while the player lives: with four tanks, the third death leaves
		// one and triggers it.
		if(m_activeTanks == 1 && !m_gameOver)
		{
			TankWarsScreenManager.ReplaceScreen(ScreenID.MULTIPLAYER_GAMEOVER_SCREEN, false);
			GameEvents.SendLevelCompleteEvent();
		}
	}

	public Tank[] GetTanks()
	{
		return m_tanks.ToArray();
	}

	public void SetSpawnPoints(SpawnPoint[] spawnPoints)
	{
		m_spawns = new List<SpawnPoint>(spawnPoints);
	}

	public Vector3 GetSpawnPoint()
	{
		m_spawns.Shuffle();

		// Returns the first shuffled spawn point with no tank, living or dead, within 3 units, and
		// Vector3.zero when every point is crowded.
		for (int i = 0; i < m_spawns.Count; i++)
		{
			Vector3 spawnPoint = m_spawns[i].transform.position;
			bool foundClose = false;
			for (int j = 0; j < m_tanks.Count; j++)
			{
				float dist = Vector3.Distance(spawnPoint, m_tanks[j].transform.position);
				if (dist < 3.0f)
				{
					foundClose = true;
					break;
				}
			}

			if (!foundClose)
				return spawnPoint;
		}
		return Vector3.zero;
	}

	public Tank GetNearestTank(Tank tank, float nearestDistance = 2.0f, Tank[] excludeTanks = null)
	{
		float shortestDist = float.MaxValue;
		Tank nearestTank = null;
		for (int i = 0; i < m_tanks.Count; i++)
		{
			if (excludeTanks != null && System.Array.LastIndexOf(excludeTanks, m_tanks[i]) != -1)
			{
				continue;
			}

			if (m_tanks[i] != tank && !m_tanks[i].IsDead())
			{
				float dist = Vector3.Distance(tank.transform.position, m_tanks[i].transform.position);
				// Only tanks farther away than nearestDistance count, 2 units by default; the
				// result is null when no tank qualifies.
				if (dist < shortestDist && dist > nearestDistance)
				{
					shortestDist = dist;
					nearestTank = m_tanks[i];
				}
			}
		}

		return nearestTank;
	}

	internal int GetNumTanks()
	{
		return m_tanks.Count;
	}
}

/*
 * Scatters collectable shells at random over the terrain and keeps them topped up. Init spawns the
 * starting batch, and each ShellCollected event drops that shell from the list and refills it;
 * tanks ask for the nearest remaining shell.
 */
using Core.Utils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ShellManager : MonoSingleton<ShellManager>
{
	[SerializeField]
	private ShellCollectable m_shellPrefab;

	[SerializeField]
	private int m_startingNumber;

	private Vector2 m_size;

	private List<ShellCollectable> m_shells = new List<ShellCollectable>();

	protected override void Init()
	{
		TerrainGenerator terrainGenerator = FindObjectOfType<TerrainGenerator>();
		m_size = terrainGenerator.GetSize();
		// Shrinks the area by two units on each axis to keep shells off the border, so a 20 by 20
		// terrain gives positions from -9 to 9.
		m_size.x -= 2.0f;
		m_size.y -= 2.0f;

		for (int i = 0; i < m_startingNumber; i++)
		{
			CreateShellCollectable();
		}

		GameEvents.ShellCollected += ShellCollected;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		GameEvents.ShellCollected -= ShellCollected;
	}

	private void CreateShellCollectable()
	{
		ShellCollectable shell = Instantiate(m_shellPrefab, transform, false);
		Vector3 pos = new Vector3();
		pos.x = m_size.x * (Random.value - 0.5f);
		pos.z = m_size.y * (Random.value - 0.5f);
		pos.y = 1.0f;
		shell.transform.position = pos;

		m_shells.Add(shell);
	}

	private void ShellCollected(ShellCollectable shell)
	{
		m_shells.Remove(shell);

		// Refills only below half the starting number, using integer division, so a start of 7
		// keeps at least 3.
		while(m_shells.Count < m_startingNumber / 2)
			CreateShellCollectable();
	}

	public ShellCollectable GetNearestShell(Tank tank)
	{
		float shortestDist = float.MaxValue;
		ShellCollectable shell = null;
		for (int i = 0; i < m_shells.Count; i++)
		{
			var dist = Vector3.Distance(tank.transform.position, m_shells[i].transform.position);
			if (dist < shortestDist)
			{
				shortestDist = dist;
				shell = m_shells[i];
			}
		}

		// Null when no shells remain.
		return shell;
	}
}

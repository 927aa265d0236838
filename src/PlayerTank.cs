using UnityEngine;

/// <summary>
/// The tank the player drives with the "Horizontal" and "Vertical" axes and fires with "Fire1".
/// </summary>
public class PlayerTank : Tank
{
	public override bool IsPlayer()
	{
		return true;
	}

	public void SetName(string name)
	{
		m_name = name;
	}

	protected override void Update()
	{
		base.Update();

		MoveInDirection(new Vector3(Input.GetAxis("Horizontal"), 0.0f, Input.GetAxis("Vertical")));
		if (Input.GetButtonDown("Fire1"))
		{
			FireShell();
		}
	}
}

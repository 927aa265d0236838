/*
 * Shared tank tuning read through the singleton: the shell prefab, thrust, fire impulse and
 * cooldown in seconds.
 */
using Core.Utils;
using UnityEngine;

public class TankSettings : MonoSingleton<TankSettings>
{
	public Shell shellPrefab;
	public float forwardSpeed = 20.0f;
	public float firePower = 10.0f;
	public float fireDelay = 1.0f;

	protected override void Init()
	{
	}
}

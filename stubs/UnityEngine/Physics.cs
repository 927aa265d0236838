// Stand-in for Unity's physics (Rigidbody, Collider, Physics.Raycast, LayerMask): no gravity and
// no contact detection; the engine loop moves bodies by their velocity and the host delivers contacts.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Impulse,
	}

	public class Rigidbody : Component
	{
		public float drag;
		public float angularDrag;
		public Vector3 velocity;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Mass is taken as 1, unlike Unity, which divides the force by mass.
			velocity += force * (mode == ForceMode.Force ? Time.deltaTime : 1.0f);
		}

		// Nothing turns: rotation is not simulated.
		public void AddTorque(Vector3 torque)
		{
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			// Hit info stays empty, unlike Unity, which fills point, distance and collider.
			hitInfo = new RaycastHit();
			foreach (Collider collider in Object.FindObjectsOfType<Collider>())
			{
				if (!collider.enabled || (layerMask & 1 << collider.gameObject.layer) == 0)
				{
					continue;
				}
				Vector3 half = collider.transform.localScale * 0.5f;
				Vector3 min = collider.transform.position - half;
				Vector3 max = collider.transform.position + half;
				float near = 0.0f;
				float far = maxDistance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (direction[i] == 0.0f)
					{
						far = origin[i] < min[i] || origin[i] > max[i] ? -1.0f : far;
						continue;
					}
					float t1 = (min[i] - origin[i]) / direction[i];
					float t2 = (max[i] - origin[i]) / direction[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near <= far)
				{
					return true;
				}
			}
			return false;
		}
	}

	public static class LayerMask
	{
		private static Dictionary<string, int> s_layers = new Dictionary<string, int>();

		public static int NameToLayer(string layerName)
		{
			if (!s_layers.ContainsKey(layerName))
			{
				// Unknown names get new layers from 8 up, unlike Unity, which returns -1.
				s_layers[layerName] = s_layers.Count + 8;
			}
			return s_layers[layerName];
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string layerName in layerNames)
			{
				mask |= 1 << NameToLayer(layerName);
			}
			return mask;
		}
	}
}

// Stand-in for Unity's UI, navigation and analytics modules: Unity does not run here. Nothing is
// drawn, BuildNavMesh builds nothing (navigation is engine work), and analytics events are printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text;
	}

	public class InputField : Component
	{
		public string text;
	}
}

namespace UnityEngine.AI
{
	public class NavMeshSurface : Component
	{
		public void BuildNavMesh()
		{
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("analytics " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + " = " + p.Value)));
		}
	}
}

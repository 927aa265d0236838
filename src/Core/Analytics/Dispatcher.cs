using System.Collections.Generic;

namespace Core.Analytics
{
	/// <summary>
	/// Hands game events and their parameters to Unity Analytics.
	/// </summary>
	public static class Dispatcher
	{
		public class Param
		{
			public string name;
			public object value;
		}

		public static void SendEvent(string eventName, string paramName, object value)
		{
			SendEvent(eventName, new Param[] { new Param { name = paramName, value = value } });
		}

		public static void SendEvent(string eventName, Param[] parameters)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			foreach (Param param in parameters)
			{
				data[param.name] = param.value;
			}
			UnityEngine.Analytics.Analytics.CustomEvent(eventName, data);
		}
	}
}

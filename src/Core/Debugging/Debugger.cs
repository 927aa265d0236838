using UnityEngine;

namespace Core.Debugging
{
	public static class Debugger
	{
		public enum Severity
		{
			MESSAGE,
		}

		public static void Log(string message, Severity severity, int channel)
		{
			Debug.Log("[" + channel + "] " + message);
		}
	}
}

using Core.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace TankWars.UI
{
	/// <summary>
	/// Keeps a stack of screens, loaded from Resources by name, under its transform.
	/// </summary>
	public class ScreenManager : MonoSingleton<ScreenManager>
	{
		private List<Screen> m_screens = new List<Screen>();

		protected override void Init()
		{
		}

		/// <summary>
		/// Puts the new screen on top, or just under the top one when pushBehind.
		/// </summary>
		public Screen PushScreen(string name, bool pushBehind)
		{
			Screen screen = Instantiate(Resources.Load<Screen>(name), transform, false);
			m_screens.Insert(pushBehind && m_screens.Count > 0 ? m_screens.Count - 1 : m_screens.Count, screen);
			return screen;
		}

		public Screen ReplaceScreen(string name, bool pushBehind)
		{
			if (m_screens.Count > 0)
			{
				Destroy(m_screens.Pop().gameObject);
			}
			return PushScreen(name, pushBehind);
		}

		public Screen ReplaceAllScreens(string name)
		{
			while (m_screens.Count > 0)
			{
				Destroy(m_screens.Pop().gameObject);
			}
			return PushScreen(name, false);
		}
	}
}

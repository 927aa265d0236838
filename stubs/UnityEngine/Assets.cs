// Stand-in for Unity's assets and services (Texture2D, Sprite, Material, MeshRenderer, Resources,
// PlayerPrefs, Input, Debug): Unity does not run here; nothing is drawn and nothing is saved to disk.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		private Color[] m_pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_pixels = new Color[width * height];
		}

		public int width { get; private set; }
		public int height { get; private set; }

		public void SetPixels(Color[] colors)
		{
			colors.CopyTo(m_pixels, 0);
		}

		public Color[] GetPixels()
		{
			return (Color[])m_pixels.Clone();
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture)
		{
			return new Sprite { texture = texture };
		}
	}

	public class Material : Object
	{
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public static class Resources
	{
		private static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		// Stand-in only: the host registers what Unity would find under a Resources folder.
		public static void Add(string path, Object asset)
		{
			s_assets[path] = asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			s_assets.TryGetValue(path, out Object asset);
			return asset as T ?? (asset as GameObject)?.GetComponent<T>();
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, int> s_values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return s_values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			s_values[key] = value;
		}

		public static void DeleteAll()
		{
			s_values.Clear();
		}
	}

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		private static HashSet<string> s_buttons = new HashSet<string>();

		public static float GetAxis(string axisName)
		{
			return axes.GetValueOrDefault(axisName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return s_buttons.Contains(buttonName);
		}

		// Stand-in only: the device holds an axis at a value until it is set again.
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		// Stand-in only: the device presses a button for the next frame.
		public static void PressButton(string buttonName)
		{
			s_buttons.Add(buttonName);
		}

		internal static void EndFrame()
		{
			s_buttons.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}

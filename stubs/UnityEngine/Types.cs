// Stand-in for the Unity engine (not Unity): value types, resources, platform and logging,
// with only what the project's files call.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;
		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color black = new Color(0, 0, 0, 1);
		public static readonly Color gray = new Color(0.5f, 0.5f, 0.5f, 1);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public enum RuntimePlatform
	{
		IPhonePlayer,
	}

	/// <summary>The player is the iOS one, whose binary holds the "__Internal" functions (here the device stand-in).</summary>
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.IPhonePlayer; } }
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Reads the plainest files under the output's Resources/: a prefab (.prefab) is a JSON list of
	/// component type names, a ScriptableObject (.asset) is JSON naming its "class", a sprite is a PNG.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		public static Object Load(string path)
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			var name = Path.GetFileName(path);
			if (File.Exists(file + ".prefab"))
			{
				var prefab = new GameObject(name);
				Engine.roots.Remove(prefab);
				foreach (var typeName in JsonSerializer.Deserialize<string[]>(File.ReadAllText(file + ".prefab")))
				{
					prefab.Attach(FindType(typeName));
				}
				return prefab;
			}
			if (File.Exists(file + ".asset"))
			{
				var text = File.ReadAllText(file + ".asset");
				var type = FindType(JsonDocument.Parse(text).RootElement.GetProperty("class").GetString());
				var asset = (Object)JsonSerializer.Deserialize(text, type, new JsonSerializerOptions { IncludeFields = true });
				asset.name = name;
				return asset;
			}
			if (File.Exists(file + ".png"))
			{
				return new Sprite { name = name };
			}
			return null;
		}

		static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
		}
	}
}

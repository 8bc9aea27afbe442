// Stand-in for the Unity engine's UI, events and scene loading (not Unity), with only what the
// project's files call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : UIBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : UIBehaviour
	{
		public string text = "";
	}

	public class Button : UIBehaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		public void Invoke()
		{
			foreach (var call in listeners.ToList()) call();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public enum LoadSceneMode
	{
		Single,
	}

	public static class SceneManager
	{
		static Scene active;
		static string pending;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return active;
		}

		/// <summary>Loads the scene at the start of the next frame.</summary>
		public static void LoadScene(string sceneName)
		{
			pending = sceneName;
		}

		/// <summary>Destroys the old scene's objects (not those kept with DontDestroyOnLoad) and raises sceneLoaded.</summary>
		internal static void LoadPending()
		{
			if (pending == null) return;
			active = new Scene { name = pending };
			pending = null;
			foreach (var go in Engine.roots.Where(go => !go.kept).ToList()) Engine.DestroyNow(go);
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}
	}
}

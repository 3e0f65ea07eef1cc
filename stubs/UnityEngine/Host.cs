// Stand-in for the Unity player's host part (not Unity's code): it loads the scene built so far,
// sends the messages the scripts expect (Awake, OnEnable, Start, Update, LateUpdate, OnGUI,
// OnApplicationFocus) by name, runs frames, and passes on taps, keys, OnGUI buttons and focus.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static KeyCode keyDown = KeyCode.None;
		internal static string guiButton;
		private static bool loaded;
		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// The objects at the top of the scene, in the order they were made.
		/// </summary>
		public static IReadOnlyList<GameObject> Roots { get { return roots; } }

		public static bool HasQuit { get; internal set; }

		/// <summary>
		/// The level of sound that the microphone hears, 0..1.
		/// </summary>
		public static float MicrophoneLevel { get; set; }

		/// <summary>
		/// False on a machine with no microphone: none is listed and none starts.
		/// </summary>
		public static bool MicrophoneConnected { get; set; }

		/// <summary>
		/// True after a frame in which an OnGUI button took the label given to PressGuiButton.
		/// </summary>
		public static bool GuiButtonPressed { get; private set; }

		/// <summary>
		/// Forgets every object for a fresh scene; PlayerPrefs are kept in prefsFile (in memory when
		/// it is null).
		/// </summary>
		public static void NewScene(RuntimePlatform platform, string prefsFile)
		{
			roots.Clear();
			coroutines.Clear();
			loaded = false;
			HasQuit = false;
			MicrophoneLevel = 0;
			MicrophoneConnected = true;
			Application.platform = platform;
			Microphone.End(null);
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>
		/// Calls Awake then OnEnable on every active object, in the order they stand in the scene.
		/// </summary>
		public static void LoadScene()
		{
			loaded = true;
			foreach (GameObject root in roots.ToList())
			{
				Activated(root);
			}
		}

		/// <summary>
		/// One frame: Start where it is due, Update, coroutines, LateUpdate and OnGUI.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			GuiButtonPressed = false;
			foreach (MonoBehaviour behaviour in Live())
			{
				if (IsLive(behaviour) && !behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			SendToLive("Update");
			foreach (var coroutine in coroutines.ToList())
			{
				var wait = coroutine.Value.Current as WWW;
				if (IsLive(coroutine.Key) && (wait == null || wait.isDone) && !coroutine.Value.MoveNext())
				{
					coroutines.Remove(coroutine);
				}
			}
			SendToLive("LateUpdate");
			SendToLive("OnGUI");
			Microphone.Advance(seconds);
			keyDown = KeyCode.None;
			guiButton = null;
		}

		/// <summary>
		/// A tap: pointer enter, down, up and exit, then the Button's onClick. False when the object
		/// is hidden or its Selectable is not interactable.
		/// </summary>
		public static bool Tap(GameObject target)
		{
			Selectable selectable = target.GetComponent<Selectable>();
			if (!target.activeInHierarchy || (selectable != null && !selectable.interactable))
			{
				return false;
			}
			var data = new PointerEventData();
			target.components.OfType<IPointerEnterHandler>().ToList().ForEach(handler => handler.OnPointerEnter(data));
			target.components.OfType<IPointerDownHandler>().ToList().ForEach(handler => handler.OnPointerDown(data));
			target.components.OfType<IPointerUpHandler>().ToList().ForEach(handler => handler.OnPointerUp(data));
			target.components.OfType<IPointerExitHandler>().ToList().ForEach(handler => handler.OnPointerExit(data));
			Button button = target.GetComponent<Button>();
			if (button != null)
			{
				button.onClick.Invoke();
			}
			return true;
		}

		/// <summary>
		/// The key is held down during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			keyDown = key;
		}

		/// <summary>
		/// GUI.Button with this label returns true during the next frame.
		/// </summary>
		public static void PressGuiButton(string label)
		{
			guiButton = label;
		}

		public static void Focus(bool focus)
		{
			foreach (MonoBehaviour behaviour in Live())
			{
				Send(behaviour, "OnApplicationFocus", focus);
			}
		}

		internal static void PressedGuiButton()
		{
			GuiButtonPressed = true;
		}

		/// <summary>
		/// An object that became active: Awake (once) and OnEnable for each of its behaviours and
		/// its active children's, once the scene is loaded.
		/// </summary>
		internal static void Activated(GameObject gameObject)
		{
			if (!loaded || !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in gameObject.components.ToList())
			{
				if (gameObject.activeInHierarchy)
				{
					Awaken(component);
				}
			}
			foreach (Transform child in gameObject.transform.children.ToList())
			{
				Activated(child.gameObject);
			}
		}

		internal static void Awaken(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (!loaded || behaviour == null)
			{
				return;
			}
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
			{
				Send(behaviour, "OnEnable");
			}
		}

		private static bool IsLive(MonoBehaviour behaviour)
		{
			return behaviour && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		private static List<MonoBehaviour> Live()
		{
			return roots.ToList().SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>()).Where(IsLive).ToList();
		}

		private static void SendToLive(string message)
		{
			foreach (MonoBehaviour behaviour in Live())
			{
				if (IsLive(behaviour) && behaviour.started)
				{
					Send(behaviour, message);
				}
			}
		}

		private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
		{
			string key = behaviour.GetType().FullName + "." + message;
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				System.Type[] types = arguments.Select(argument => argument.GetType()).ToArray();
				for (System.Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
				}
				messages[key] = method;
			}
			if (method != null)
			{
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}
	}
}

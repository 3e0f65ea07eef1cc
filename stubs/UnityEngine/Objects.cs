// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, RectTransform, Behaviour, MonoBehaviour): only the members the app's scripts call,
// written from those callers. Messages (Awake, Start, Update...) are sent by Host.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// False for null and for a destroyed object, as in `if (!obj)`.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		/// <summary>
		/// Copies the object's GameObject with its children and components; references inside the
		/// copied tree point at the copies, and the copy's events have no listeners.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = GameObject.Copy(source, copies);
			foreach (Object item in copies.Values)
			{
				if (item is Component component && !(item is Transform))
				{
					Remap(component, copies);
				}
			}
			Host.Activated(copy);
			return (T)copies[original];
		}

		private static void Remap(Component component, Dictionary<Object, Object> copies)
		{
			for (System.Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					if (value is Object reference && copies.TryGetValue(reference, out Object copy))
					{
						field.SetValue(component, copy);
					}
					else if (value is UnityEventBase)
					{
						field.SetValue(component, System.Activator.CreateInstance(value.GetType()));
					}
				}
			}
		}

		/// <summary>
		/// Takes effect at once, with no OnDisable or OnDestroy sent. Unity delays the actual
		/// destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
			{
				foreach (Transform item in gameObject.GetComponentsInChildren<Transform>(true))
				{
					item.gameObject.destroyed = true;
					item.gameObject.components.ForEach(c => c.destroyed = true);
				}
				gameObject.transform.SetParent(null);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
		}

		/// <summary>
		/// Does nothing here. In Unity it keeps the object through the loading of a new scene,
		/// while Host.NewScene here forgets every root.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		internal Object Clone()
		{
			var copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, and transform returns it as one; Unity gives
			// a new GameObject a plain Transform.
			Attach(new RectTransform());
			Host.roots.Add(this);
		}

		public RectTransform transform { get { return (RectTransform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only activation sends messages here: deactivating sends no OnDisable, as Unity would.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			if (!wasActive && activeInHierarchy)
			{
				Host.Activated(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			if (activeInHierarchy)
			{
				Host.Awaken(component);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Itself first, then its children, on active objects only.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
			{
				child.gameObject.Collect(found, includeInactive);
			}
		}

		private T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name.EndsWith("(Clone)") ? source.name : source.name + "(Clone)");
			copy.active = source.active;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.sizeDelta = source.transform.sizeDelta;
			foreach (Component component in source.components.Skip(1))
			{
				var componentCopy = (Component)component.Clone();
				if (componentCopy is MonoBehaviour behaviour)
				{
					behaviour.awoken = false;
					behaviour.started = false;
				}
				copies[component] = copy.Attach(componentCopy);
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = Copy(child.gameObject, copies);
				childCopy.name = child.gameObject.name;
				childCopy.transform.SetParent(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			else
			{
				Host.roots.Remove(gameObject);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			else if (!gameObject.destroyed)
			{
				Host.roots.Add(gameObject);
			}
			if (!wasActive && gameObject.activeInHierarchy)
			{
				Host.Activated(gameObject);
			}
		}

		/// <summary>
		/// Finds a child by name, or a descendant by a path such as "a/b"; inactive ones too.
		/// </summary>
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current.children.FirstOrDefault(child => child.name == part);
				if (current == null)
				{
					return null;
				}
			}
			return current;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain property here. Unity sends OnEnable or OnDisable when enabled changes on an
		/// active object.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class Coroutine
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Runs to the first yield now, then resumes each frame: after `yield return null`, or once
		/// a WWW it waits on is done.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Host.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
			}
			return new Coroutine();
		}
	}
}

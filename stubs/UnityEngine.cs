// Stand-in for the Unity engine (plain, not rebuilt): objects, components, the object hierarchy,
// asset bundles in a plain-text placeholder format, logging and random numbers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static readonly List<Object> live = new();

		public Object() => live.Add(this);

		public virtual string name { get; set; } = "";

		internal static IEnumerable<Object> Live => live;

		/// <summary>Runs OnDestroy on a component, or on every component of a game object.</summary>
		public static void Destroy(Object obj)
		{
			IEnumerable<Component> components = obj is GameObject go ? go.Components.ToList() : new[] { (Component)obj };
			foreach (Component component in components)
			{
				Invoke(component, "OnDestroy");
				live.Remove(component);
			}
			live.Remove(obj);
		}

		internal static void Invoke(object target, string method) =>
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> Components = new();
		private readonly List<Component> notAwake = new();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform?.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>Making an object active runs the Awake that its components have not run yet.</summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (!activeInHierarchy) return;
			foreach (Component component in notAwake.ToList())
			{
				notAwake.Remove(component);
				Invoke(component, "Awake");
			}
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			Components.Add(component);
			if (activeInHierarchy) Invoke(component, "Awake");
			else notAwake.Add(component);
			return component;
		}

		public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

		/// <summary>This object's and its descendants' components, depth first.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return new T[0];
			return Components.OfType<T>()
				.Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>(includeInactive)))
				.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new();

		public Transform parent { get; private set; }
		public Transform root => parent == null ? this : parent.root;

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class ScriptableObject : Object
	{
	}

	/// <summary>
	/// Reads a plain-text placeholder instead of Unity's binary format. A line at the left margin
	/// is an asset, named as LoadAsset is asked for it; a line indented by two spaces more than
	/// the one above it is a child object of that one; after ": " stands a comma-separated list of
	/// component type names; lines starting with # are comments.
	/// </summary>
	public class AssetBundle : Object
	{
		private readonly Dictionary<string, GameObject> assets = new();

		public static AssetBundle LoadFromStream(Stream stream)
		{
			AssetBundle bundle = new();
			List<GameObject> path = new();
			using StreamReader reader = new(stream);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
				int depth = (line.Length - line.TrimStart(' ').Length) / 2;
				if (depth > path.Count) throw new InvalidDataException("Indented too far: " + line);
				string[] parts = line.Trim().Split(": ", 2);
				GameObject go = new(Path.GetFileNameWithoutExtension(parts[0]));
				if (depth == 0) bundle.assets.Add(parts[0], go);
				else go.transform.SetParent(path[depth - 1].transform);
				path.RemoveRange(depth, path.Count - depth);
				path.Add(go);
				foreach (string typeName in parts.Length > 1 ? parts[1].Split(',') : new string[0])
				{
					string trimmed = typeName.Trim();
					Type type = typeof(AssetBundle).Assembly.GetType(trimmed) ?? typeof(AssetBundle).Assembly.GetType("UnityEngine." + trimmed)
						?? throw new InvalidDataException("Unknown component " + trimmed);
					go.AddComponent(type);
				}
			}
			return bundle;
		}

		public T LoadAsset<T>(string name) where T : Object =>
			assets.TryGetValue(name, out GameObject go) ? go as T : null;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Resources
	{
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.Live.OfType<T>().ToArray();
	}

	public static class Random
	{
		private static readonly System.Random random = new();

		/// <summary>A float from min up to, not including, max.</summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}

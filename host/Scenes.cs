using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Host
{
	// Builds a scene from a table: one line per object, "path: Component field=target,target ...".
	// A path is created with its parents (a leading ! makes it inactive, * a prefab); a field=
	// after a component sets that component's field: targets are object paths (a component-typed
	// field takes that component of the object), @name (Resources.Load), numbers or strings. {1..7} repeats
	// a path or target, {a,b} a path; ~ is the line's path; an empty value is an empty list, #n an
	// array of n blanks; click=Method names what a click on the object calls. The stand-in supplies the
	// rest blank.
	public static partial class Scenes
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Assembly game = typeof(KEYS).Assembly;

		// The method that a button's onClick names (click=Method on its line), for the objects whose
		// click the forwarders cannot find; it is called on the nearest object above that has it.
		public static readonly Dictionary<GameObject, string> Clicks = new Dictionary<GameObject, string>();

		public static Type GameType(string name) =>
			game.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name) ?? throw new ArgumentException("no type " + name);

		public static void Build(string name)
		{
			string[] table = name == "Load" ? Load : name == "Main" ? Main : null;
			if (table == null)
			{
				Debug.LogError("no scene " + name);
				return;
			}
			roots.Clear();
			Clicks.Clear();
			var fields = new List<(Component c, string field, string value)>();
			foreach (string line in table)
			{
				int colon = line.IndexOf(':');
				foreach (string mark in Expand(line.Substring(0, colon).Trim()))
				{
					string path = mark.TrimStart('!', '*');
					GameObject go = Obj(path);
					if (mark[0] == '!')
						go.SetActive(false);
					if (mark[0] == '*')
						PlayerLoop.Prefab(go);
					Component cur = null;
					foreach (string tok in line.Substring(colon + 1).Replace("~", path).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					{
						int eq = tok.IndexOf('=');
						if (tok.StartsWith("click="))
							Clicks[go] = tok.Substring(6);
						else if (eq > 0)
							fields.Add((cur, tok.Substring(0, eq), tok.Substring(eq + 1)));
						else
							cur = go.GetComponent(GameType(tok)) ?? go.AddComponent(GameType(tok));
					}
				}
			}
			foreach (var (c, field, value) in fields)
				Set(c, field, value);
		}

		static void Set(Component c, string name, string value)
		{
			FieldInfo f = null;
			for (Type b = c.GetType(); f == null && b != null; b = b.BaseType)
				f = b.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (f == null)
			{
				PropertyInfo p = c.GetType().GetProperty(name);	// a component's state, such as a collider's enabled
				p.SetValue(c, Value(p.PropertyType, value));
				return;
			}
			if (value.StartsWith("#"))
			{
				PlayerLoop.ArrayLengths[f.DeclaringType.Name + "." + name] = int.Parse(value.Substring(1));
				return;
			}
			var targets = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).SelectMany(Expand).ToList();
			Type t = f.FieldType;
			if (targets.Count == 0)
				f.SetValue(c, Activator.CreateInstance(t, 0));
			else if (t.IsArray)
			{
				Array a = Array.CreateInstance(t.GetElementType(), targets.Count);
				for (int i = 0; i < targets.Count; i++)
					a.SetValue(Value(t.GetElementType(), targets[i]), i);
				f.SetValue(c, a);
			}
			else
				f.SetValue(c, Value(t, targets[0]));
		}

		static object Value(Type t, string target)
		{
			if (t == typeof(string))
				return target;
			if (t == typeof(int))
				return int.Parse(target);
			if (t == typeof(bool))
				return bool.Parse(target);
			if (t == typeof(Vector3))	// x;y;z
			{
				float[] v = target.Split(';').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			if (t == typeof(float))
				return float.Parse(target, System.Globalization.CultureInfo.InvariantCulture);
			if (t.IsEnum)
				return Enum.ToObject(t, int.Parse(target));
			if (target.StartsWith("@"))
				return Resources.Load(target.Substring(1));
			GameObject go = Obj(target);
			if (t == typeof(GameObject))
				return go;
			if (t == typeof(Transform))
				return go.transform;
			return go.GetComponent(t);
		}

		static IEnumerable<string> Expand(string s)
		{
			Match m = Regex.Match(s, @"\{(?:(\d+)\.\.(\d+)|([^{}]*))\}");
			if (!m.Success)
				return new[] { s };
			IEnumerable<string> parts = m.Groups[3].Success ? m.Groups[3].Value.Split(',')
				: Enumerable.Range(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) - int.Parse(m.Groups[1].Value) + 1).Select(i => i.ToString());
			return parts.SelectMany(p => Expand(s.Substring(0, m.Index) + p + s.Substring(m.Index + m.Length)));
		}

		// The object at that path (root/child/...), created with its parents if absent (Find makes
		// missing children of scene objects).
		static GameObject Obj(string path)
		{
			string[] parts = path.Split('/');
			GameObject go = roots.FirstOrDefault(r => r.name == parts[0]);
			if (go == null)
				roots.Add(go = new GameObject(parts[0]));
			return parts.Length == 1 ? go : go.transform.Find(string.Join("/", parts.Skip(1))).gameObject;
		}

		// The components of every active object of the scene, by object, depth first (GetComponent
		// would supply blank NGUI ones).
		public static ILookup<GameObject, Component> Components() =>
			roots.Where(r => r != null).SelectMany(r => r.transform.GetComponentsInChildren<Component>()).ToLookup(c => c.gameObject);

		public static string PathOf(GameObject go)
		{
			string p = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				p = t.name + "/" + p;
			return p;
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	// Runs the scenes and answers the typed commands: key, wait, click, show, quit.
	public class Runner
	{
		const float AfterCommand = 3f;	// simulated seconds run after each command: the game's fades and dialog delays end within it
		readonly TextWriter output;
		readonly string dataPath;
		string scene;
		bool quitSent;

		public Runner(string dataPath, TextWriter output)
		{
			this.dataPath = dataPath;
			this.output = output;
		}

		// True once a quit went through without the game cancelling it.
		public bool Ended => quitSent && PlayerLoop.QuitRequested;

		// Loads the loading scene and runs until the title shows (SceneLoad itself loads "Main"
		// once the engine has loaded on its thread, which takes real time).
		public void Start()
		{
			PlayerLoop.DataPath = dataPath;
			PlayerLoop.SceneLoader = name => Scenes.Build(scene = name);
			PlayerLoop.LoadScene("Load");
			var until = DateTime.Now.AddSeconds(60);
			while (scene != "Main" && DateTime.Now < until)
				PlayerLoop.RunSeconds(0.1f);
			if (scene != "Main")
				output.WriteLine("the Main scene did not load");
			PlayerLoop.RunSeconds(1f);
		}

		public void Run(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				return;
			output.WriteLine("> " + line.Trim());
			string arg = w.Length > 1 ? w[1].Trim() : null;
			switch (w[0])
			{
			case "key":
				if (arg == null || !Key(arg.ToUpperInvariant()))
				{
					output.WriteLine("unknown key: " + arg + " (A B X Y L R UP DOWN LEFT RIGHT)");
					return;
				}
				break;
			case "wait":
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s) || s < 0)
				{
					output.WriteLine("wait needs a number of seconds");
					return;
				}
				PlayerLoop.RunSeconds(s);
				break;
			case "click":
				if (arg == null || !Click(arg))
				{
					output.WriteLine("no active object to click: " + arg);
					return;
				}
				break;
			case "show":
				Show(arg);
				return;
			case "quit":
				if (arg != null)
					goto default;
				quitSent = true;
				Application.Quit();
				break;
			default:
				output.WriteLine("unknown command: " + line.Trim() + " (key, wait, click, show, quit)");
				return;
			}
			if (!Ended)
				PlayerLoop.RunSeconds(AfterCommand);
		}

		// The pad buttons of the command and InputManager.SystemPad, which KeyEventHandler reads.
		static readonly Dictionary<string, string> Pads = new Dictionary<string, string> {
			{ "A", "A_Up" }, { "B", "B_Down" }, { "X", "X_Left" }, { "Y", "Y_Right" }, { "L", "L_Up" }, { "R", "R_Up" },
			{ "UP", "Up_Up" }, { "DOWN", "Down_Up" }, { "LEFT", "Left_Up" }, { "RIGHT", "Right_Up" } };

		bool Key(string name)
		{
			if (!Pads.TryGetValue(name, out string pad))
				return false;
			Type im = Scenes.GameType("InputManager");
			object inst = im.GetField("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
			object config = im.GetField("padConfig").GetValue(inst);
			var keys = (Array)config.GetType().GetField("Pad").GetValue(config);
			PlayerLoop.Press((KeyCode)keys.GetValue((int)Enum.Parse(im.GetNestedType("SystemPad"), pad)));
			return true;
		}

		// What NGUI delivers for a click on that object: the UIEventListener press, then the
		// UIButton onClick, which the scene wires to the nearest window forwarder above the button.
		bool Click(string name)
		{
			GameObject go = Scenes.Active().FirstOrDefault(o => o.name == name || Scenes.PathOf(o).EndsWith("/" + name));
			if (go == null)
				return false;
			PlayerLoop.Click(Vector3.zero);
			PlayerLoop.Step();
			var listener = Scenes.Own<UIEventListener>(go).FirstOrDefault();
			if (listener != null && listener.onPress != null)
			{
				listener.onPress(go, true);
				listener.onPress(go, false);
			}
			foreach (var c in Scenes.Own<MonoBehaviour>(go))
			{
				MethodInfo m = c.GetType().GetMethod("OnClickButton", Type.EmptyTypes);
				if (m != null)
				{
					m.Invoke(c, null);
					return true;
				}
			}
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				foreach (var c in Scenes.Own<MonoBehaviour>(t.gameObject))
					foreach (string n in new[] { "PressedButton", "PressedButtons", "PressedMenuBtn" })
					{
						MethodInfo m = c.GetType().GetMethod(n, new[] { typeof(GameObject) });
						if (m != null)
						{
							m.Invoke(c, new object[] { go });
							return true;
						}
					}
				foreach (var c in Scenes.Own<MonoBehaviour>(t.gameObject))
				{
					MethodInfo m = c.GetType().GetMethod("OnCommand", new[] { typeof(string) });
					if (m != null)
					{
						m.Invoke(c, new object[] { go.name });
						return true;
					}
				}
			}
			return true;
		}

		// The stand-in's rendering: the visible objects under NAME (active, and no panel or widget
		// on the way at alpha 0), indented, with their label texts and texture names.
		void Show(string name)
		{
			var all = Scenes.Active().ToList();
			GameObject root = name == null ? null : all.FirstOrDefault(o => o.name == name || Scenes.PathOf(o).EndsWith("/" + name));
			if (name != null && root == null)
			{
				output.WriteLine("no active object: " + name);
				return;
			}
			var hidden = new HashSet<Transform>();
			foreach (var go in all)
			{
				Transform p = go.transform.parent;
				if (p != null && hidden.Contains(p) || Scenes.Own<UIRect>(go).Any(r => r.alpha == 0))
				{
					hidden.Add(go.transform);
					continue;
				}
				int depth = Depth(go.transform, root?.transform);
				if (depth < 0)
					continue;
				string line = new string(' ', 2 * depth) + go.name;
				var label = Scenes.Own<UILabel>(go).FirstOrDefault();
				if (label != null && label.text != "")
					line += " \"" + label.text.Replace("\n", "\\n") + "\"";
				var tex = Scenes.Own<UITexture>(go).FirstOrDefault();
				if (tex != null && tex.mainTexture != null)
					line += " [" + tex.mainTexture.name + "]";
				output.WriteLine(line);
			}
		}

		// Levels below root (below the scene when root is null), -1 outside it.
		static int Depth(Transform t, Transform root)
		{
			int d = root == null ? -1 : 0;
			for (; t != root; t = t.parent, d++)
				if (t == null)
					return -1;
			return d;
		}
	}
}

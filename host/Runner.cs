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
				Run(s);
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
				Run(AfterCommand);
		}

		// Runs simulated seconds; a CPU move being thought on the engine's thread takes no simulated
		// time: each frame waits for it, so the clocks and the output do not depend on the machine.
		static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / PlayerLoop.FrameTime - 1e-4); n > 0; n--)
			{
				var think = Game.GameEngine._thread;
				if (Game.GameEngine.m_thinkType == Game.GameEngine.THINK_TYPE.THINK_NORM && think != null)
					think.Join(30000);
				PlayerLoop.Step();
			}
		}

		// The pad buttons of the command and InputManager.SystemPad, which KeyEventHandler reads.
		static readonly Dictionary<string, InputManager.SystemPad> Pads = new Dictionary<string, InputManager.SystemPad> {
			{ "A", InputManager.SystemPad.A_Up }, { "B", InputManager.SystemPad.B_Down }, { "X", InputManager.SystemPad.X_Left },
			{ "Y", InputManager.SystemPad.Y_Right }, { "L", InputManager.SystemPad.L_Up }, { "R", InputManager.SystemPad.R_Up },
			{ "UP", InputManager.SystemPad.Up_Up }, { "DOWN", InputManager.SystemPad.Down_Up },
			{ "LEFT", InputManager.SystemPad.Left_Up }, { "RIGHT", InputManager.SystemPad.Right_Up } };

		bool Key(string name)
		{
			if (!Pads.TryGetValue(name, out InputManager.SystemPad pad))
				return false;
			PlayerLoop.Press(InputManager.Instance.padConfig.Pad[(int)pad]);
			return true;
		}

		// What NGUI delivers for a click on that object: the mouse button, the UIEventListener
		// press, then the UIButton onClick, which the scene wires to the forwarder nearest above the
		// button (or its own OnClickButton). What they throw is printed, as the loop does.
		static readonly string[] Forwarders = { "PressedButton", "PressedButtons", "PressedMenuBtn", "SelectSetParm", "On_ClickPageIndex" };

		bool Click(string name)
		{
			var comps = Scenes.Components();
			GameObject go = Find(comps, name);
			if (go == null || comps[go].OfType<BoxCollider>().Any(c => !c.enabled))	// NGUI delivers nothing through a disabled collider
				return false;
			PlayerLoop.Click(Vector3.zero);
			PlayerLoop.Step();
			try
			{
				var listener = comps[go].OfType<UIEventListener>().FirstOrDefault();
				listener?.onPress?.Invoke(go, true);
				listener?.onPress?.Invoke(go, false);
				if (Call(comps[go], "OnClickButton", null))
					return true;
				if (Scenes.Clicks.TryGetValue(go, out string method))
				{
					for (Transform t = go.transform; t != null && !Call(comps[t.gameObject], method, null); t = t.parent) { }
					return true;
				}
				for (Transform t = go.transform; t != null; t = t.parent)
					if (Forwarders.Any(n => Call(comps[t.gameObject], n, go)) || Call(comps[t.gameObject], "OnCommand", go.name))
						return true;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		// Calls the method of that name taking the argument's type (none when null) on the first
		// project component that has it.
		static bool Call(IEnumerable<Component> comps, string method, object arg)
		{
			Type[] types = arg == null ? Type.EmptyTypes : new[] { arg.GetType() };
			foreach (var c in comps.OfType<MonoBehaviour>())
			{
				MethodInfo m = c.GetType().GetMethod(method, types);
				if (m != null)
				{
					m.Invoke(c, arg == null ? null : new[] { arg });
					return true;
				}
			}
			return false;
		}

		// An active object by name or by the end of its path.
		static GameObject Find(ILookup<GameObject, Component> comps, string name) =>
			comps.Select(g => g.Key).FirstOrDefault(o => o.name == name || Scenes.PathOf(o).EndsWith("/" + name));

		// The stand-in's rendering: the visible objects under NAME (active, and no panel or widget
		// on the way at alpha 0), indented, with their label texts and texture names.
		void Show(string name)
		{
			var comps = Scenes.Components();
			GameObject root = name == null ? null : Find(comps, name);
			if (name != null && root == null)
			{
				output.WriteLine("no active object: " + name);
				return;
			}
			var hidden = new HashSet<Transform>();
			foreach (var g in comps)
			{
				GameObject go = g.Key;
				Transform p = go.transform.parent;
				if (p != null && hidden.Contains(p) || g.OfType<UIRect>().Any(r => r.alpha == 0))
				{
					hidden.Add(go.transform);
					continue;
				}
				int depth = Depth(go.transform, root?.transform);
				if (depth < 0)
					continue;
				string line = new string(' ', 2 * depth) + go.name;
				var label = g.OfType<UILabel>().FirstOrDefault();
				if (label != null && label.text != "")
					line += " \"" + label.text.Replace("\n", "\\n") + "\"";
				var tex = g.OfType<UITexture>().FirstOrDefault();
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

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>The example host: starts the game and reads typed commands, one a line, from standard input or a file.
	/// Usage: dotnet run --project example [-- COMMANDS_FILE] [--data DIR] [--android CHANNEL SERVICE_ID]
	/// (--android: the player runs as the Android device, whose ad plug-in reports that channel and service id).</summary>
	public static class Program
	{
		const string Help = @"commands:
  step N | wait SECONDS          run frames
  click PATH                     UI click on an object (e.g. Intro/GUI/Play)
  tap X Y | tap PATH             a short touch on a world position or an object
  drag X1 Y1 X2 Y2 | drag PATH X Y   touch, move and release
  escape                         press Escape
  show PATH                      an object's state
  tree [PATH]                    the scene tree
  prefs                          the saved PlayerPrefs
  quit";

		public static int Main(string[] args)
		{
			string data = Path.Combine(Path.GetTempPath(), "example-game-data");
			string file = null, channel = null, serviceId = null;
			for (int i = 0; i < args.Length; i++)
				if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else if (args[i] == "--android" && i + 2 < args.Length) { channel = args[++i]; serviceId = args[++i]; }
				else file = args[i];
			TextReader input = file == null ? Console.In : new StreamReader(file);
			using (Host.Start(data))
			{
				if (channel != null)
				{
					Player.Platform = RuntimePlatform.Android;
					AndroidJavaObject.AdChannel = channel;
					AndroidJavaObject.ServiceId = serviceId;
				}
				Player.Step(120);
				Console.WriteLine("The game is running. Type 'help' for the commands.");
				string line;
				while (!Player.HasQuit && (line = input.ReadLine()) != null)
				{
					try { if (!Run(line.Trim())) break; }
					catch (Exception ex) { Console.WriteLine("? " + ex.Message); }
				}
			}
			return 0;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static Vector3 Where(string[] w, int at)
		{
			if (w.Length > at + 1 && float.TryParse(w[at], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
				return new Vector3(x, F(w[at + 1]), 0f);
			GameObject go = Host.Find(w[at]) ?? throw new Exception("no object " + w[at]);
			return go.transform.position;
		}

		static bool Run(string line)
		{
			if (line.Length == 0 || line.StartsWith("#")) return true;
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Substring(w[0].Length).Trim();
			Console.WriteLine("> " + line);
			switch (w[0])
			{
				case "help": Console.WriteLine(Help); break;
				case "step": Player.Step(w.Length > 1 ? int.Parse(w[1]) : 1); break;
				case "wait": Player.RunSeconds(F(w[1])); break;
				case "click":
					GameObject target = Host.Find(rest) ?? throw new Exception("no object " + rest);
					Player.Click(target);
					Player.Step(2);
					break;
				case "tap": Host.Tap(Where(w, 1)); break;
				case "drag":
					Vector3 from = Where(w, 1);
					int next = w.Length == 5 ? 3 : 2;
					Host.Drag(from, Where(w, next));
					break;
				case "escape": Player.PressKey(KeyCode.Escape); Player.Step(2); break;
				case "show": Show(Host.Find(rest) ?? throw new Exception("no object " + rest)); break;
				case "tree":
					foreach (GameObject root in w.Length > 1 ? new[] { Host.Find(rest) } : Player.RootObjects()) Tree(root.transform, "");
					break;
				case "prefs":
					PlayerPrefs.Save();
					string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
					Console.WriteLine(File.Exists(path) ? File.ReadAllText(path) : "(none)");
					break;
				case "quit": return false;
				default: Console.WriteLine("? unknown command; type 'help'"); break;
			}
			return true;
		}

		static void Show(GameObject go)
		{
			Transform t = go.transform;
			Console.WriteLine(go.name + (go.activeInHierarchy ? " (shown)" : " (hidden)") + " position " + t.position + " scale " + t.localScale + " layer " + go.layer);
			foreach (Component c in go.GetComponents<Component>())
			{
				string state = c is Behaviour b ? (b.enabled ? "" : " (disabled)") : "";
				if (c is Text text) state += " \"" + text.text + "\"";
				if (c is Graphic g) state += " color " + g.color;
				if (c is SpriteRenderer sr) state += " sprite " + (sr.sprite != null ? sr.sprite.name : "none") + " color " + sr.color;
				if (c is Button btn) state += btn.interactable ? " interactable" : " not interactable";
				Console.WriteLine("  " + c.GetType().Name + state);
			}
		}

		static void Tree(Transform t, string indent)
		{
			Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + "  [" + string.Join(", ", t.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name)) + "]");
			foreach (Transform child in t) Tree(child, indent + "  ");
		}
	}
}

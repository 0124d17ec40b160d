/*
 * A command-line driver for the game. Main reads its arguments, starts the Host, and can switch
 * the player to Android. It then runs 120 frames and passes each input line to Run until the game
 * quits, the input ends or Run returns false. Run splits a line into words and acts on the first
 * one, using Where to turn words into world positions and Show and Tree to print state. An
 * exception from a command is printed after "? " and the next line is read.
 */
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
  drag X1 Y1 X2 Y2 [SECONDS] | drag PATH X Y [SECONDS]
                                 touch, move, stay still there SECONDS (default 0) and release
  hold X Y SECONDS | hold PATH SECONDS   touch and stay still for SECONDS, then release
  type TEXT PATH                 type TEXT (one word) into the InputField at PATH
  key NAME [SECONDS]             press a key (KeyCode name: Escape, LeftArrow, Space, R, ...) and keep it down
                                 SECONDS; arrows and a/d/w/s are the Horizontal/Vertical axes, Space is Jump,
                                 R is ResetObject
  escape                         press Escape
  show PATH                      an object's state
  tree [PATH]                    the scene tree
  prefs                          the saved PlayerPrefs
  quit                           close the game (OnApplicationQuit, PlayerPrefs saved), as the end of the input does";

		public static int Main(string[] args)
		{
			string data = Path.Combine(Path.GetTempPath(), "example-game-data");
			string file = null, channel = null, serviceId = null;
			// --data takes one following word and --android takes two. If too few words remain,
			// the flag falls to the last branch and becomes the file name; of several file names
			// the last one wins.
			for (int i = 0; i < args.Length; i++)
				if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else if (args[i] == "--android" && i + 2 < args.Length) { channel = args[++i]; serviceId = args[++i]; }
				else file = args[i];
			TextReader input = file == null ? Console.In : new StreamReader(file);
			using (Host.Start(data))
			{
				// This is set after Host.Start has loaded scene 0 but before any frame has run.
				if (channel != null)
				{
					Player.Platform = RuntimePlatform.Android;
					AndroidJavaObject.AdChannel = channel;
					AndroidJavaObject.ServiceId = serviceId;
				}
				Player.Step(120);
				Console.WriteLine("The game is running. Type 'help' for the commands.");
				string line;
				// The loop stops when the game has quit by itself, when the input has no more
				// lines, or when Run returns false for "quit".
				while (!Player.HasQuit && (line = input.ReadLine()) != null)
				{
					try { if (!Run(line.Trim())) break; }
					catch (Exception ex) { Console.WriteLine("? " + ex.Message); }
				}
				// Whether input ended or "quit" was typed, the game is closed the same way: a quit
				// request followed by one frame.
				if (!Player.HasQuit)
				{
					Player.RequestQuit();
					Player.Step();
				}
			}
			return 0;
		}

		/// <summary>
		/// The invariant culture makes "1.5" parse the same under any system locale.
		/// </summary>
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>A world position from the words at at: X Y, or a path (the longest run of words that names an object,
		/// as paths hold spaces); next is the word after it.</summary>
		static Vector3 Where(string[] w, int at, out int next)
		{
			// This preset is for the X Y form; for "tap 3 4" at is 1, so next becomes 3.
			next = at + 2;
			if (w.Length > at + 1 && float.TryParse(w[at], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
				return new Vector3(x, F(w[at + 1]), 0f);
			// Longer runs of words are tried first. For "drag Game/Floor 1 3 4", "Game/Floor 1 3
			// 4" and then "Game/Floor 1 3" are tried before "Game/Floor 1" matches, which leaves
			// next at 3.
			for (next = w.Length; next > at; next--)
			{
				GameObject go = Host.Find(string.Join(" ", w, at, next - at));
				if (go != null) return go.transform.position;
			}
			throw new Exception("no object " + (w.Length > at ? w[at] : ""));
		}

		static bool Run(string line)
		{
			// Blank lines and lines starting with # are skipped without being echoed.
			if (line.Length == 0 || line.StartsWith("#")) return true;
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// rest keeps the line's inner spaces, so a path with spaces reaches Host.Find whole.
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
				case "tap": Host.Tap(Where(w, 1, out _)); break;
				case "drag":
					Vector3 from = Where(w, 1, out int next);
					Vector3 to = Where(w, next, out next);
					// The optional seconds are the word after the second position, or 0 when there
					// is none.
					Host.Drag(from, to, seconds: w.Length > next ? F(w[next]) : 0f);
					break;
				case "hold":
					Vector3 at = Where(w, 1, out next);
					Host.Hold(at, F(w[next]));
					break;
				case "type":
					// The first word is the text and the rest is the path, so the typed text
					// cannot contain spaces.
					string fieldPath = rest.Substring(w[1].Length).Trim();
					GameObject field = Host.Find(fieldPath) ?? throw new Exception("no object " + fieldPath);
					InputField input = field.GetComponent<InputField>() ?? throw new Exception(fieldPath + " has no InputField");
					// Hidden or non-interactable fields are refused; otherwise the text is set
					// directly, not typed key by key.
					if (!field.activeInHierarchy || !input.enabled || !input.interactable) throw new Exception(fieldPath + " is not shown or not interactable");
					input.text = w[1];
					Player.Step(2);
					break;
				case "key":
					KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
					Player.KeyDown(key);
					// With no seconds, or 0, the key still stays down for at least 1/60 s.
					Player.RunSeconds(Mathf.Max(w.Length > 2 ? F(w[2]) : 0f, 1f / 60f));
					Player.KeyUp(key);
					Player.Step(2);
					break;
				case "escape": Player.PressKey(KeyCode.Escape); Player.Step(2); break;
				case "show": Show(Host.Find(rest) ?? throw new Exception("no object " + rest)); break;
				case "tree":
					foreach (GameObject root in w.Length > 1 ? new[] { Host.Find(rest) } : Player.RootObjects()) Tree(root.transform, "");
					break;
				case "prefs":
					// Saving first makes the file show the current prefs.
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
			Console.WriteLine(go.name + (go.activeInHierarchy ? " (shown)" : " (hidden)") + " position " + t.position + " rotation " +
				t.eulerAngles.z.ToString("0.0", CultureInfo.InvariantCulture) + " scale " + t.localScale + " layer " + go.layer);
			foreach (Component c in go.GetComponents<Component>())
			{
				// Only a Behaviour has an enabled flag; other components get no marker.
				string state = c is Behaviour b ? (b.enabled ? "" : " (disabled)") : "";
				if (c is Text text) state += " \"" + text.text + "\"";
				if (c is Image img) state += " sprite " + (img.sprite != null ? img.sprite.name : "none");
				if (c is Graphic g) state += " color " + g.color;
				if (c is TextMesh tm) state += " \"" + tm.text + "\"";
				if (c is AudioSource a) state += " clip " + (a.clip != null ? a.clip.name : "none") + (a.isPlaying ? " playing" : " not playing");
				if (c is SpriteRenderer sr) state += " sprite " + (sr.sprite != null ? sr.sprite.name : "none") + " color " + sr.color;
				if (c is Button btn) state += btn.interactable ? " interactable" : " not interactable";
				Console.WriteLine("  " + c.GetType().Name + state);
			}
		}

		static void Tree(Transform t, string indent)
		{
			// Skip(1) leaves out the Transform, which Unity lists first. Unlike Show, this marks
			// objects by activeSelf, so a child under an inactive parent is not marked.
			Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + "  [" + string.Join(", ", t.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name)) + "]");
			foreach (Transform child in t) Tree(child, indent + "  ");
		}
	}
}

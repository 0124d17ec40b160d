using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Example;
using UnityEngine;

namespace Tests
{
	/// <summary>Starts each test on a fresh player with its own persistent data path, and with the game's static
	/// state as a new process has it (each run of the game is a new process; the tests share one).</summary>
	static class TestHost
	{
		public static string NewDataPath() { return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")); }

		public static void ResetEngine()
		{
			Player.EchoConsole = false;
			Player.Reset(NewDataPath());
			FreshGameStatics();
		}

		/// <summary>The game as the example starts it, as a new process of the game, on a data path.</summary>
		public static Host Start(string dataPath)
		{
			Player.EchoConsole = false;
			FreshGameStatics();
			return Host.Start(dataPath);
		}

		/// <summary>The game as the example starts it, run until the title menu is up.</summary>
		public static Host StartGame()
		{
			Host host = Start(NewDataPath());
			Player.Step(120);
			return host;
		}

		/// <summary>Presses Play on the title menu, then a level button ("Floor1" is floor 0 entered from the left,
		/// "Floor1a" from the right), and runs some frames.</summary>
		public static void EnterFloor(string level, int frames = 200)
		{
			Player.Click(Host.Find("Intro/GUI/Play"));
			Player.Step(60);
			Player.Click(Host.Find("Intro/GUI/Levels/" + level));
			Player.Step(frames);
		}

		/// <summary>The game started and a floor entered from the title menu.</summary>
		public static Host Enter(string level)
		{
			Host host = StartGame();
			EnterFloor(level);
			return host;
		}

		/// <summary>Answers the parental gate's question as a grown-up does, with its digit buttons.</summary>
		public static void AnswerGate()
		{
			KidLock gate = KidLock._Instance;
			string question = Host.Find("KidLock/Panel/QuestionText").GetComponent<UnityEngine.UI.Text>().text;
			foreach (char digit in gate.m_Answers[Array.IndexOf(gate.m_Questions, question)])
				Player.Click(Host.Find("KidLock/Panel/" + digit));
			Player.Step(60);
		}

		/// <summary>Each static field of the game's assembly with a maker of the value it had before any run.</summary>
		static readonly List<KeyValuePair<FieldInfo, Func<object>>> s_Statics = Snapshot();

		static List<KeyValuePair<FieldInfo, Func<object>>> Snapshot()
		{
			var list = new List<KeyValuePair<FieldInfo, Func<object>>>();
			foreach (Type t in typeof(App).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) list.Add(new KeyValuePair<FieldInfo, Func<object>>(f, Maker(f.GetValue(null))));
			}
			return list;
		}

		/// <summary>Lists, dictionaries and arrays are made anew with their first items; other values are kept.</summary>
		static Func<object> Maker(object value)
		{
			if (value is Array array) { Array copy = (Array)array.Clone(); return () => copy.Clone(); }
			if (value is IList items && !(value is Array))
			{
				object[] first = items.Cast<object>().ToArray();
				Type type = value.GetType();
				return () => { IList l = (IList)Activator.CreateInstance(type); foreach (object o in first) l.Add(o); return l; };
			}
			if (value is IDictionary map)
			{
				DictionaryEntry[] first = map.Cast<DictionaryEntry>().ToArray();
				Type type = value.GetType();
				return () => { IDictionary d = (IDictionary)Activator.CreateInstance(type); foreach (DictionaryEntry e in first) d.Add(e.Key, e.Value); return d; };
			}
			return () => value;
		}

		/// <summary>Gives the game's static fields back the values they had before any run.</summary>
		public static void FreshGameStatics()
		{
			foreach (var pair in s_Statics) pair.Key.SetValue(null, pair.Value());
		}
	}
}

using System;
using System.IO;
using Servers;
using UnityEngine;

namespace Example
{
	/// <summary>Starts the game as a user would: a fresh player with its persistent data path, the stand-in servers
	/// on 127.0.0.1 with the game's addresses mapped to them, the scenes registered, and scene 0 loaded.</summary>
	public sealed class Host : IDisposable
	{
		public readonly AdControlServer AdControl = new AdControlServer();
		public readonly PromoServer Promo = new PromoServer();
		public readonly MailListServer MailList = new MailListServer();

		public static Host Start(string persistentDataPath)
		{
			Player.Reset(persistentDataPath);
			Host host = new Host();
			Player.AddressMap["http://203.0.113.10:8081"] = host.AdControl.BaseUrl;
			Player.AddressMap["https://functions.example"] = host.Promo.BaseUrl;
			Player.AddressMap["https://crosspromote.example"] = host.Promo.BaseUrl;
			Player.AddressMap["https://sidebanner.example"] = host.Promo.BaseUrl;
			Player.AddressMap["https://us4.api.mailchimp.com"] = host.MailList.BaseUrl;
			host.MailList.ApiKey = Scenes.MailApiKey;
			Scenes.Register();
			Player.LoadScene(0);
			return host;
		}

		/// <summary>An object by its path from a root object, e.g. "Intro/GUI/Play" (inactive ones too).</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			foreach (GameObject root in Player.RootObjects())
				if (root.name == parts[0])
				{
					Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
					if (t != null) return t.gameObject;
				}
			return null;
		}

		/// <summary>The screen point over a world position, through the main camera.</summary>
		public static Vector2 ToScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

		/// <summary>A finger pressed on a world position, moved over some frames to the screen point that was over another
		/// at the press (a finger moves on the screen, whatever the camera does), kept still there some seconds and lifted.</summary>
		public static void Drag(Vector3 from, Vector3 to, int frames = 20, float seconds = 0f)
		{
			Vector2 a = ToScreen(from), b = ToScreen(to);
			Player.TouchDown(0, a);
			Player.Step(2);
			for (int i = 1; i <= frames; i++)
			{
				Player.TouchMove(0, Vector2.Lerp(a, b, (float)i / frames));
				Player.Step();
			}
			Player.RunSeconds(seconds);
			Player.TouchUp(0);
			Player.Step(2);
		}

		/// <summary>A finger pressed on a world position and kept still there some seconds before it is lifted.</summary>
		public static void Hold(Vector3 world, float seconds)
		{
			Player.TouchDown(0, ToScreen(world));
			Player.Step(2);
			Player.RunSeconds(seconds);
			Player.TouchUp(0);
			Player.Step(2);
		}

		/// <summary>A short press (a click for the game's touch dispatch) on a world position.</summary>
		public static void Tap(Vector3 world)
		{
			Player.TouchDown(0, ToScreen(world));
			Player.Step(3);
			Player.TouchUp(0);
			Player.Step(2);
		}

		public void Dispose()
		{
			AdControl.Dispose();
			Promo.Dispose();
			MailList.Dispose();
		}
	}
}

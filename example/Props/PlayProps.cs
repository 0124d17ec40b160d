using System.Collections.Generic;
using UnityEngine;
using static Example.UiBuilder;

namespace Example
{
	/// <summary>The Game scene's objects for J06-J09 (camera followers, touch dispatch, the character drawer, drag and
	/// drop): characters in the drawer, and on floor 2 a radio, a backdrop and, at its right end, a bottle, a crate with a
	/// handle and a ledge.</summary>
	public static class PlayProps
	{
		/// <summary>The drawer holds this many characters, named Kid1..; Kid3 is on the lock list.</summary>
		public const int DrawerCount = 8, LockedKid = 3;
		/// <summary>The ledge's top on floor 2 and its x range.</summary>
		public static readonly float ShelfTop = Scenes.GroundY(2) + 2.5f, ShelfMinX = 17.5f, ShelfMaxX = 19.5f;

		public static void Place()
		{
			Drawer(Scenes.App.m_CharSelectionR);
			Transform floor = Scenes.Floors[2].transform;
			Shelf(floor);
			Box(floor, new Vector3(16.5f, Scenes.GroundY(2), 0f));
			Bottle(floor, new Vector3(15f, Scenes.GroundY(2) + 0.15f, 0f));
			Radio(floor, new Vector3(4f, Scenes.GroundY(2) + 1.5f, 0f));
			Go("Backdrop", floor, new Vector3(0f, 6f, 0f), typeof(CameraAlign));
		}

		/// <summary>The drawer's characters under its Rig, sized for the drawer (the game scales them 2.5 there and 3.92 in
		/// the world); its slots start near world x 0, which its scroll bounds (0 .. count * 1.5 + 2) expect.</summary>
		public static void Drawer(CharSelectionRefactor csr)
		{
			csr.transform.position = new Vector3(5.75f, csr.transform.position.y, 0f);
			Transform rig = csr.transform.Find("Rig");
			for (int i = 1; i <= DrawerCount; i++)
			{
				Character c = Scenes.BuildCharacter(rig, -1, Vector3.zero);
				c.name = "Kid" + i;
				foreach (Transform t in c.GetComponentsInChildren<Transform>(true)) if (t != c.transform) t.localPosition /= 3.92f;
				foreach (BoxCollider2D b in c.GetComponentsInChildren<BoxCollider2D>(true)) { b.size /= 3.92f; b.offset /= 3.92f; }
				c.m_InGUI = true;
				c.m_UseGravity = c.m_CanOrder = c.m_CanOrderWhileDragging = false;
				csr.m_CharactersInGUI.Add(c);
				if (i == LockedKid)
				{
					GameObject userLock = Go("UserLock_" + i, c.transform, new Vector3(0f, 0.3f, 0f), typeof(BoxCollider2D), typeof(Animator), typeof(UnlockCharacter)).Inactive();
					userLock.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.6f);
					csr.m_LockCharacters.Add(c);
				}
			}
		}

		/// <summary>A ledge on layer 9: things that fall on layer 9 (the crate, the bottle) land on it, characters do not.</summary>
		public static GameObject Shelf(Transform floor)
		{
			GameObject shelf = Go("Ledge", floor, new Vector3((ShelfMinX + ShelfMaxX) / 2f, ShelfTop - floor.position.y - 0.3f, 0f), typeof(BoxCollider2D));
			shelf.layer = 9;
			shelf.GetComponent<BoxCollider2D>().size = new Vector2(ShelfMaxX - ShelfMinX, 0.3f);
			shelf.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.15f);
			return shelf;
		}

		/// <summary>A crate to drag, drop, throw and slide (its slide sound in its own source), with a handle (ChildCollider).</summary>
		public static InertableObject Box(Transform floor, Vector3 pos)
		{
			GameObject go = Go("Crate", floor, typeof(BoxCollider2D), typeof(ObjectBottom), typeof(AudioSource));
			go.transform.position = pos;
			go.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
			go.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.4f);
			go.GetComponent<ObjectBottom>().m_Width = 0.8f;
			go.GetComponent<AudioSource>().clip = Clip("Slide");
			go.GetComponent<AudioSource>().loop = true;
			InertableObject box = go.AddComponent<InertableObject>();
			box.m_PFloor = 2;
			box.m_Mask = 256 | 512;
			box.m_CanSlide = true;
			box.m_PickOffset = Vector3.zero;
			GameObject handle = Go("Handle", go.transform, new Vector3(0f, 1f, 0f), typeof(BoxCollider2D));
			handle.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.4f);
			handle.AddComponent<ChildCollider>().m_CanOrder = false;
			return box;
		}

		/// <summary>A bottle that lies down on the floor (layer 8) and stands up on the ledge (layer 9).</summary>
		public static AngleDependingOnGround Bottle(Transform floor, Vector3 pos)
		{
			GameObject go = Go("Bottle", floor, typeof(BoxCollider2D), typeof(ObjectBottom));
			go.transform.position = pos;
			go.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.8f);
			go.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.4f);
			AngleDependingOnGround bottle = go.AddComponent<AngleDependingOnGround>();
			bottle.m_PFloor = 2;
			bottle.m_Mask = 256 | 512;
			bottle.m_PickOffset = Vector3.zero;
			bottle.m_Rotations = new List<GroundTypeAndRotation>
			{
				new GroundTypeAndRotation { m_Mask = 256, m_Angle = new Vector3(0f, 0f, -90f), m_GroundCenter = new Vector3(0.4f, -0.15f, 0f), m_GroundWidth = 0.8f },
				new GroundTypeAndRotation { m_Mask = 512, m_Angle = Vector3.zero, m_GroundCenter = Vector3.zero, m_GroundWidth = 0.3f },
			};
			return bottle;
		}

		/// <summary>A radio that plays its song when tapped; its volume falls with the camera's distance.</summary>
		public static SoundObject Radio(Transform floor, Vector3 pos)
		{
			GameObject go = Go("Radio", floor, typeof(BoxCollider2D), typeof(ObjectBottom), typeof(AudioSource), typeof(AudioController));
			go.transform.position = pos;
			go.GetComponent<AudioSource>().clip = Clip("Song", 30f);
			SoundObject radio = go.AddComponent<SoundObject>();
			radio.m_PFloor = 2;
			return radio;
		}
	}
}

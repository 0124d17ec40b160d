/*
 * Starts the game and checks the title menu, then presses Play and Floor3 and checks that the menu
 * closes and the camera is on that floor.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTheTitleMenuAndFloor3EntersTheGame()
		{
			using (TestHost.StartGame())
			{
				Assert.Empty(Player.Exceptions);
				Assert.True(Host.Find("Intro/GUI/Play").activeInHierarchy);
				Assert.NotNull(App._Instance);
				Assert.Equal(0f, Host.Find("Fader/Image").GetComponent<Graphic>().color.a, 3);

				Player.Click(Host.Find("Intro/GUI/Play"));
				Player.Step(60);
				Assert.True(Host.Find("Intro/GUI/Levels").activeInHierarchy);
				Player.Click(Host.Find("Intro/GUI/Levels/Floor3"));
				Player.Step(200);

				Assert.False(Host.Find("Intro/GUI").activeInHierarchy);
				// Level buttons count from one and floors from zero, so the Floor3 button gives
				// floor 2.
				Assert.Equal(2, App._Instance.m_Camera.m_CurrentFloor);
				Assert.Empty(Player.Exceptions);
			}
		}
	}
}

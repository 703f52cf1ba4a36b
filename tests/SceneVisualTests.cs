using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class SceneVisualTests : Level
	{
		/// Every BackMusic in the scenes: Find gives one at a time, so each found one is renamed until none is left.
		static List<AudioSource> Players()
		{
			var found = new List<GameObject>();
			for (GameObject g; (g = GameObject.Find("BackMusic")) != null; g.name = "counted") found.Add(g);
			foreach (GameObject g in found) g.name = "BackMusic";
			return found.Select(g => g.GetComponent<AudioSource>()).ToList();
		}

		[Fact]
		public void MusicStartsOnceInTheFirstSceneAndFollowsTheSoundRequests()
		{
			Boot();
			Assert.Equal("LevelManager", UnityHost.ActiveScene);
			AudioSource music = Assert.Single(Players());
			Assert.True(music.isPlaying);
			Assert.Equal(3, PlayerPrefs.GetInt("pSoundStat"));
			Open(3, 2);
			gm.sounderOffOn(2);
			UnityHost.Frame();
			Assert.False(music.isPlaying);
			Assert.Equal(4, PlayerPrefs.GetInt("pSoundStat"));
			gm.levelLoaderScene();
			UnityHost.Frames(2);
			Assert.Equal("LevelManager", UnityHost.ActiveScene);
			Assert.Same(music, Assert.Single(Players()));
			gm.sounderOffOn(1);
			UnityHost.Frame();
			Assert.True(music.isPlaying);
			NoErrors();
		}

		[Fact]
		public void BackgroundAndFirstTapInTheLevel()
		{
			Open(3, 2);
			Assert.Equal("back3", GameObject.Find("background").GetComponent<SpriteRenderer>().sprite.name);
			// The first tap anywhere offers the video hint.
			Input.SetPointer(5, 5, true);
			UnityHost.Frame();
			Assert.True(gm.videoHelpPanel.activeSelf);
			Assert.Equal(1, gm.videoHelpButton.GetComponent<videoIcon>().touchSelected);
			NoErrors();
		}

		[Fact]
		public void SpinnerVideoButtonAndFingerLine()
		{
			Boot();
			GameObject button = GameObject.Find("videoCoinButton");
			Assert.False(button.GetComponent<Button>().enabled);
			Assert.Equal(Color.gray, button.GetComponent<Image>().color);
			UnityHost.Frames(61);
			Assert.True(button.GetComponent<Button>().enabled);
			Assert.Equal(Color.white, button.GetComponent<Image>().color);
			// 90 degrees a second, turning backwards.
			Assert.InRange(GameObject.Find("loadingIcon").transform.localRotation.eulerAngles.z, 260f, 271f);
			// A reset half-way through a second grays it for a whole second: the earlier wait is dropped.
			UnityHost.Frames(30);
			button.GetComponent<videoButton>().zeroTime();
			UnityHost.Frames(40);
			Assert.False(button.GetComponent<Button>().enabled);
			UnityHost.Frames(25);
			Assert.True(button.GetComponent<Button>().enabled);

			// The finger draws a line while held, and the line goes when it lifts.
			Open(3, 2);
			Input.SetPointer(200, 300, true);
			UnityHost.Frame();
			Input.SetPointer(260, 300, true);
			UnityHost.Frame();
			LineRenderer line = GameObject.Find("line(Clone)").GetComponent<LineRenderer>();
			Assert.True(line.positionCount >= 1);
			Input.SetPointer(260, 300, false);
			UnityHost.Frames(2);
			Assert.Null(GameObject.Find("line(Clone)"));
			NoErrors();
		}
	}
}

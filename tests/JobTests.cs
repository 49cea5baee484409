/*
 * Each test starts from the constructor's state: all console output goes to log, prefs are empty,
 * the volume is 1 and the menu scene is built with no frame run yet, so its scripts first run on
 * the first command. Tests then play only through Program.Do, as typed commands, where each tap or
 * click costs one frame of 0.02 seconds and a wait runs whole frames. Results are read back from
 * objects found by name, from Engine.objects, from PlayerPrefs and from the lines the stubs print
 * for ads, sounds and opened pages.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/JOBS.md, played through the example's scenes, then the rules they
// rest on. The engine's state is static, so the tests stay in this one class and run in turn.
public class JobTests {
	StringWriter log = new StringWriter ();

	public JobTests () {
		Console.SetOut (log);
		PlayerPrefs.DeleteAll ();
		AudioListener.volume = 1;
		Program.Register ();
		Application.LoadLevel ("Main Menue");
	}

	static void Do (params string[] lines) {
		foreach (var line in lines) Program.Do (line);
	}
	/// <summary>
	/// Find skips inactive objects, so a hidden panel counts as not shown, just as a removed object
	/// does.
	/// </summary>
	static bool Shown (string name) { return GameObject.Find (name) != null; }
	static GameManager Gm { get { return GameObject.Find ("GameManager").GetComponent<GameManager> (); } }
	static Transform Roller { get { return GameObject.Find ("roller11").transform; } }
	static string Text (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }

	// Taps a spot in view where a tap hits a candy of that kind, and returns that candy; more taps
	// follow the spot as the belts carry it on, 0.1 a frame.
	static GameObject TapOn (string kind, int taps = 1) {
		// A snapshot, since each tap runs a frame that changes Engine.objects; only positions
		// within 10 of the origin, the part in view, are tried.
		foreach (var p in Engine.objects.Select (o => o.transform.position).Where (p => Math.Abs (p.x) <= 10).ToArray ()) {
			// The hit is the nearest box along +z from the camera at z -10: a 1-deep box at z 0 is
			// met at 9.5 and a slot's 0.2-deep box at 9.9, so a candy with the default scale is
			// hit ahead of a slot at the same spot.
			if (Physics.Raycast (Camera.main.ScreenPointToRay (p), out var hit, 100) && hit.collider.gameObject.name.StartsWith (kind)) {
				for (int i = 0; i < taps; i++) Do ("tap " + (p.x + 0.1f * i) + " " + p.y);
				return hit.collider.gameObject;
			}
		}
		return null;
	}

	[Fact]
	public void MenuShowsTheBestScoreAdsStorePagesSoundAndHowTo () {
		PlayerPrefs.SetInt ("TotalScore", 7);
		Do ("wait 0.02");
		Assert.Equal ("7", Text ("score"));
		Assert.Contains ("banner SmartBanner at BOTTOM_CENTER", log.ToString ());
		Assert.Contains ("interstitial ca-app-pub", log.ToString ());
		Do ("click RateButton", "click MoreButton");
		// Splitting on the store address gives 3 parts for 2 occurrences, one for each button.
		Assert.Equal (3, log.ToString ().Split ("open https://play.google.com/store/apps/").Length);
		Do ("click SoundOnButton");
		Assert.True (AudioListener.volume == 0 && Shown ("soundOffButton") && !Shown ("soundOnButton"));
		Do ("click SoundOffButton");
		Assert.True (AudioListener.volume == 1 && !Shown ("soundOffButton") && Shown ("soundOnButton"));
		Do ("click HowToPlay");
		Assert.True (Shown ("howToPlay"));
		Do ("tap 0 0");
		Assert.False (Shown ("howToPlay"));
		Do ("click PlayButton");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void HowToShowsOnTheFirstGameOnlyAndReplayStartsAgain () {
		Do ("click PlayButton");
		Assert.True (Shown ("howTo"));
		Do ("tap 0 -9");
		Assert.False (Shown ("howTo"));
		Do ("wait 1", "click OnReplayPressed");
		Assert.False (Shown ("howTo"));
		// -71.9 is -72 plus one frame's 0.1, so the replay put the roller back at its start.
		Assert.Equal (-71.9f, Roller.position.x, 3);
	}

	[Fact]
	public void BeltsLoopAndSlotsGetACandyAtTheDestroyerAndLeaveAtTheHider () {
		Do ("click PlayButton", "wait 1");
		// The PlayButton frame plus 50 more frames move the roller 51 times 0.1 from -72.
		Assert.Equal (-66.9f, Roller.position.x, 3);
		var slots = Engine.objects.Where (o => o.name == "Slot").ToArray ();
		// The last slots, at -9.9, -8.4 and -6.9, lie past -11 and have touched the Destroyer;
		// only they hold a candy.
		Assert.All (slots, s => Assert.Equal (s.transform.position.x > -11 ? 1 : 0, s.transform.childCount));
		// 11.5 is inside wall1 at x 12; one frame later the roller is back on its start marker.
		Roller.position = new Vector3 (11.5f, 2, 0);
		Do ("wait 0.02");
		Assert.Equal (GameObject.Find ("roller11Pos").transform.position, Roller.position);
		var slot = slots.Last ().transform;
		var candy = slot.GetChild (0).gameObject;
		Assert.Matches ("^(good|sour)Candy[0-5]\\(Clone\\)$", candy.name);
		// Moved onto the Hider, the slot and the candy under it are gone from the scene after one
		// frame.
		slot.position = new Vector3 (11, -2, 0);
		Do ("wait 0.02");
		Assert.DoesNotContain (slot.gameObject, Engine.objects);
		Assert.DoesNotContain (candy, Engine.objects);
	}

	[Fact]
	public void TappingASourCandyPopsItAndScoresAtTheSoundChosen () {
		Do ("click PlayButton", "click OnSoundPressed");
		Assert.True (AudioListener.volume == 0 && Shown ("SoundOffButton") && !Shown ("SoundOnButton"));
		Do ("wait 2");
		var candy = TapOn ("sourCandy");
		Assert.True (Gm.score == 1 && PlayerPrefs.GetInt ("LocalScore") == 1 && Text ("scoreText") == "1");
		Assert.Contains ("sound pop at volume 0", log.ToString ());
		Do ("click OnSoundOffPressed", "click OnRatePressed", "wait 0.1");
		Assert.True (AudioListener.volume == 1 && !Shown ("SoundOffButton") && Shown ("SoundOnButton"));
		Assert.Contains ("open https://play.google.com/store/apps/details", log.ToString ());
		// The popped candy's slot spins; the candy is still there after the next seven frames but
		// gone fifteen frames later.
		Assert.NotEqual (new Vector3 (), candy.transform.parent.eulerAngles);
		Assert.Contains (candy, Engine.objects);
		Do ("wait 0.3");
		Assert.DoesNotContain (candy, Engine.objects);
	}

	[Fact]
	public void ASpinningCandyScoresOnceHoweverOftenItIsTapped () {
		Do ("click PlayButton", "wait 2");
		// Three taps over three frames, each 0.1 further on, follow the same spot of the moving
		// belt.
		TapOn ("sourCandy", 3);
		Do ("wait 0.02");
		// Later taps may only reach a sour candy behind it, so each point is one spinning slot.
		Assert.Equal (Gm.score, Engine.objects.Count (o => o.name == "Slot" && !o.transform.eulerAngles.Equals (new Vector3 ())));
	}

	[Fact]
	public void ATapOnNothingOrOnAGoodCandyScoresNothing () {
		Do ("click PlayButton", "wait 3", "tap 0 -9");
		Assert.NotNull (TapOn ("goodCandy"));
		Do ("wait 0.5");
		Assert.Equal (0, Gm.score);
	}

	[Fact]
	public void RollersSpeedUpByHalfAtThirtyPointsOverTheScoreTheyStartedFrom () {
		Application.LoadLevel ("Roller Test");
		// Set before the first frame, so 10 is the score the rollers start from: at 39, 29 over
		// it, they move 0.1 a frame; at 40, 30 over, 0.15.
		Gm.score = 10;
		Do ("wait 0.02");
		Gm.score = 39;
		float x = Roller.position.x;
		Do ("wait 0.02");
		Assert.Equal (0.1f, Roller.position.x - x, 3);
		Gm.score = 40;
		Do ("wait 0.02");
		x = Roller.position.x;
		Do ("wait 0.02");
		Assert.Equal (0.15f, Roller.position.x - x, 3);
	}

	[Fact]
	public void ASourCandyAtALinesEndEndsTheGameAndHomeShowsTheNewBest () {
		Do ("click PlayButton", "wait 2");
		TapOn ("sourCandy");
		log.GetStringBuilder ().Clear ();
		Do ("wait 5");
		Assert.Equal (0, Time.timeScale);
		// Only the bulb of the line whose end the sour candy reached is shown.
		Assert.True (Shown ("gameOverPannel") && Shown ("redBulb") != Shown ("redBulbTwo"));
		Assert.Contains ("interstitial", log.ToString ());
		Assert.NotNull (TapOn ("sourCandy"));
		// A tap after the game is over scores nothing, and LocalScore is back to 0.
		Assert.True (Gm.score == 1 && PlayerPrefs.GetInt ("LocalScore") == 0);
		Do ("click OnHomePressed");
		Assert.Equal ("1", Text ("score"));
	}

	[Theory]
	[InlineData ("isGameOver")]
	[InlineData ("isGameOverTwo")]
	public void TheBestScoreIsSavedOnlyWhenBeatenWhicheverLineEnds (string line) {
		Application.LoadLevel ("Roller Test");
		PlayerPrefs.SetInt ("TotalScore", 5);
		foreach (int local in new[] { 5, 6 }) {
			PlayerPrefs.SetInt ("LocalScore", local);
			typeof (GameManager).GetField (line).SetValue (Gm, true);
			Do ("wait 0.02");
			// A LocalScore of 5 only equals the best of 5 and is kept; 6 beats it, becomes the
			// best, and LocalScore goes back to 0.
			Assert.Equal (local == 5 ? 5 : 0, PlayerPrefs.GetInt ("LocalScore"));
			Do ("click OnReplayPressed");
		}
		Assert.Equal (6, PlayerPrefs.GetInt ("TotalScore"));
	}

	[Fact]
	public void PauseFreezesTheBeltsAndThePopAndTapsScoreNothingTillResumed () {
		Do ("click PlayButton", "wait 2");
		var candy = TapOn ("sourCandy");
		Do ("click OnPausePressed");
		Assert.True (Shown ("pausePannel") && !Shown ("pauseButton") && !Shown ("score1"));
		float x = Roller.position.x;
		// While paused a tap still finds a sour candy, yet the score stays 1 and the popped candy
		// stays in the scene.
		Assert.NotNull (TapOn ("sourCandy"));
		Do ("wait 1");
		Assert.Equal (x, Roller.position.x);
		Assert.Equal (1, Gm.score);
		Assert.Contains (candy, Engine.objects);
		Do ("click OnResumePressed", "wait 0.5");
		Assert.True (!Shown ("pausePannel") && Shown ("pauseButton") && Shown ("score1"));
		Assert.True (Roller.position.x > x);
		Assert.DoesNotContain (candy, Engine.objects);
		TapOn ("sourCandy");
		Assert.Equal (2, Gm.score);
	}
}

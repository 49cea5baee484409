// The engine's part, in place of the Unity player: builds the game's two scenes in code (no art),
// runs frames, and turns typed taps and button clicks into input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Level 0 is the menu; the frame after loading it runs its scripts' Start methods before the
	/// first command. Then each line of standard input is one command, until input ends.
	/// </summary>
	static void Main () {
		Register ();
		Application.LoadLevel (0);
		Engine.Frame ();
		string line;
		while ((line = Console.ReadLine ()) != null) Do (line);
	}

	// The build's scenes, in order.
	public static void Register () {
		// Cleared because each test's constructor calls Register again; list order is the level
		// index used by LoadLevel(int) and Application.loadedLevel, so the menu must stay at 0 and
		// the game at 1.
		Engine.scenes.Clear ();
		Engine.scenes.Add (("Main Menue", Menu));
		Engine.scenes.Add (("Roller Test", Game));
	}

	public static void Do (string line) {
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		// The scene's script is the first MonoBehaviour on the object named for the loaded level,
		// which is why Menu and Game add that script before any other.
		var script = GameObject.Find (Application.loadedLevel == 0 ? "MainMenu" : "GameManager").GetComponent<MonoBehaviour> ();
		// Only a two-word command looks for a method, among the public instance methods the
		// script's own class declares, matched case-sensitively; inherited ones such as
		// StartCoroutine can't be clicked.
		var button = w.Length == 2 ? script.GetType ().GetMethod (w[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
		if (w.Length == 3 && w[0] == "tap" && float.TryParse (w[1], out x) && float.TryParse (w[2], out y)) {
			Engine.Tap (x, y);
			Engine.Frame ();
		} else if (button != null && w[0] == "click") {
			button.Invoke (script, null);
			Engine.Frame ();
		} else if (w.Length == 2 && w[0] == "wait" && float.TryParse (w[1], out x)) {
			// Frames, not seconds, are counted: SECONDS over the 0.02 step, rounded, so wait 1
			// runs 50 frames and wait 0.1 runs 5, whatever Time.timeScale is.
			for (int i = 0; i < Math.Round (x / Engine.Step); i++) Engine.Frame ();
		} else if (w.Length == 1 && w[0] == "look") {
			// Leaves out the candy templates parked at x 100 and the start markers at x -72.
			foreach (var o in Engine.objects.Where (o => o.activeInHierarchy && Math.Abs (o.transform.position.x) <= 10)) {
				var text = o.GetComponent<Text> ();
				Console.WriteLine (o.name + " " + o.tag + " " + o.transform.position + (text == null ? "" : " \"" + text.text + "\""));
			}
		} else {
			Console.WriteLine ("commands: tap X Y, click NAME, wait SECONDS, look");
		}
	}

	/// <summary>
	/// MainMenu goes on before Ads so that Do finds it; the sound-off button starts hidden, leaving
	/// only sound-on shown.
	/// </summary>
	static void Menu () {
		MainCamera ();
		var menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
		menu.gameObject.AddComponent<Ads> ();
		UI (menu);
		menu.soundOffButton.SetActive (false);
	}

	static void Game () {
		MainCamera ();
		var gm = new GameObject ("GameManager").AddComponent<GameManager> ();
		gm.gameObject.AddComponent<AudioSource> ();
		gm.sound = new AudioClip { name = "pop" };
		UI (gm);
		gm.pausePannel.SetActive (false);
		gm.gameOverPannel.SetActive (false);
		gm.SoundOffButton.SetActive (false);
		// Under the hidden game-over panel this object is inactive in the hierarchy, so its Start
		// runs only once that panel is shown.
		new GameObject ("Interstitial").AddComponent<Interstitial> ().transform.parent = gm.gameOverPannel.transform;
		// Three good candies, then three sour ones, out of view.
		var candy = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			candy[i] = new GameObject (i < 3 ? "goodCandy" + i : "sourCandy" + i) { tag = i < 3 ? "Untagged" : "SourCandy" };
			candy[i].transform.position = new Vector3 (100, 0, 0);
			candy[i].AddComponent<Collider> ();
		}
		// Both boxes are 1 wide and 8 high, covering the lines at y 2 and -2; a slot 1 wide
		// overlaps the Destroyer once its centre passes x -11.
		Trigger ("Destroyer", -10, 0, 8);
		Trigger ("Hider", 11, 0, 8);
		// The start markers are looked up only after both lines exist, since Find needs both in
		// the scene.
		MoveObject one = Line (gm, candy, 2, "spawner", "wall1"), two = Line (gm, candy, -2, "spawnerOne", "wall2");
		foreach (var m in new[] { one, two }) {
			m.roller11 = one.gameObject;
			m.roller11Pos = GameObject.Find ("roller11Pos");
			m.roller22 = two.gameObject;
			m.roller22Pos = GameObject.Find ("roller22Pos");
		}
	}

	// A line's end, its wall, and its roller at its start marker, with 40 slots ahead of it.
	static MoveObject Line (GameManager gm, GameObject[] candy, float y, string end, string wall) {
		Trigger (end, 10, y, 2).AddComponent<SpawnCheck> ();
		Trigger (wall, 12, y, 2);
		string name = y > 0 ? "roller11" : "roller22";
		var start = new GameObject (name + "Pos");
		start.transform.position = new Vector3 (-72, y, 0);
		var m = new GameObject (name).AddComponent<MoveObject> ();
		m.transform.position = start.transform.position;
		m.gameObject.AddComponent<Collider> ();
		m.multiplyPos = new Vector3 (5, 0, 0);
		m.gm = gm;
		// Slots sit 1.5 apart from x -70.5 to -12 and, as the roller's children, move with it.
		for (int k = 1; k <= 40; k++) {
			var slot = new GameObject ("Slot");
			slot.transform.position = new Vector3 (-72 + 1.5f * k, y, 0);
			slot.transform.localScale = new Vector3 (1, 1, 0.2f);
			slot.transform.parent = m.transform;
			var s = slot.AddComponent<Spawner> ();
			s.goodCandy = candy[0];
			s.goodCandy1 = candy[1];
			s.goodCandy2 = candy[2];
			s.badCandy = candy[3];
			s.badCandy1 = candy[4];
			s.badCandy2 = candy[5];
			slot.AddComponent<FuseControll> ();
			slot.AddComponent<Rigidbody> ();
			slot.AddComponent<Collider> ();
		}
		return m;
	}

	static GameObject Trigger (string tag, float x, float y, float height) {
		var t = new GameObject (tag) { tag = tag };
		t.transform.position = new Vector3 (x, y, 0);
		t.transform.localScale = new Vector3 (1, height, 1);
		t.AddComponent<Collider> ();
		return t;
	}

	static void MainCamera () {
		// Tagged so Camera.main finds it; at z -10 its rays start in front of every object at z 0.
		new GameObject ("Main Camera") { tag = "MainCamera" }.AddComponent<Camera> ().transform.position = new Vector3 (0, 0, -10);
	}

	// One UI object for each GameObject or Text field of the scene's script, named after it.
	static void UI (MonoBehaviour script) {
		foreach (var f in script.GetType ().GetFields ()) {
			if (f.FieldType == typeof (GameObject)) f.SetValue (script, new GameObject (f.Name));
			if (f.FieldType == typeof (Text)) {
				var text = new GameObject (f.Name).AddComponent<Text> ();
				text.text = "0";
				f.SetValue (script, text);
			}
		}
	}
}

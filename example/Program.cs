// Does the Unity player's part: lays out the two scenes in code as the editor would have, loads
// "menu", then runs one frame after each command read from standard input.
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Register () {
		Application.scenes["menu"] = () => {
			Audio();
			Panel(false);
		};
		Application.scenes["main"] = () => {
			new GameObject("camera").AddComponent<Camera>().orthographicSize = 3;
			Camera.main.gameObject.AddComponent<Define>();
			Audio();
			// Blank placeholders for the 12 obstacle kinds, inactive so that only their copies play.
			GameObject[] blocks = new GameObject[12];
			for (int i = 0; i < 12; i++) {
				blocks[i] = new GameObject("block" + i);
				blocks[i].SetActive(false);
				blocks[i].AddComponent<MoveX>();
				blocks[i].AddComponent<block_con>();
				blocks[i].AddComponent<Collider>().size = new Vector3(0.3F + i % 4 * 0.1F, 0.4F + i / 2 * 0.1F, 1);
			}
			new GameObject("blockCreate").AddComponent<blockCreate>().block_list = blocks;
			GameObject person = new GameObject("person");
			person.transform.position = new Vector3(-1, 0, 0);
			person.AddComponent<Collider>().size = new Vector3(0.5F, 0.5F, 1);
			person.AddComponent<personCon>().gameover_obj = Panel(true);
		};
	}

	static void Audio () {
		GameObject o = new GameObject("audio");
		o.AddComponent<AudioSource>();
		PlayAudio audio = o.AddComponent<PlayAudio>();
		audio.Button_Sound = new AudioClip { name = "button" };
		audio.fail = new AudioClip { name = "fail" };
		audio.jump = new AudioClip { name = "jump" };
	}

	// The menu panel, or the game-over panel: hidden at scale 0, with the score parts.
	static GameObject Panel (bool gameover) {
		GameObject o = new GameObject("panel");
		if (gameover) {
			o.SetActive(false);
			o.transform.localScale = new Vector3(0, 0, 0);
		}
		GameOverCon con = o.AddComponent<GameOverCon>();
		con.title_sp = Part<tk2dSprite>("title");
		con.review_sp = Part<tk2dSprite>("review");
		con.rank_obj = new GameObject("rank");
		if (gameover) {
			con.scroe_text = Part<tk2dTextMesh>("score");
			con.Best_text = Part<tk2dTextMesh>("best");
			con.clipped_sp = Part<tk2dClippedSprite>("bar");
			con.New_o = new GameObject("new");
			con.New_o.SetActive(false);
			con.New_o.transform.localScale = new Vector3(0, 0, 0);
		}
		return o;
	}

	public static void Wait (float seconds) {
		for (int i = 0; i < seconds * 60; i++) Application.Frame();
	}

	// OnApplicationPause to every object.
	public static void Pause () {
		foreach (GameObject g in GameObject.all.ToArray()) g.SendMessage("OnApplicationPause", true);
	}

	// Sends a button's message to the panel shown, as the button would.
	public static void Press (string button) {
		GameObject.all.FirstOrDefault(g => g.activeSelf && g.GetComponent<GameOverCon>() != null)?.SendMessage(button);
	}

	static T Part<T> (string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	// Commands: tap, back, pause, wait SECONDS, or a button of the panel shown.
	static void Main () {
		Register();
		Application.LoadLevel("menu");
		string line;
		while ((line = System.Console.ReadLine()) != null) {
			string[] words = line.Split(' ');
			System.Console.WriteLine("> " + line);
			switch (words[0]) {
				case "tap": Input.touch = true; break;
				case "back": Input.key = KeyCode.Escape; break;
				case "pause": Pause(); break;
				case "wait": Wait(float.Parse(words[1]) - Time.deltaTime); break;
				default: Press(words[0]); break;
			}
			Application.Frame();
		}
	}
}

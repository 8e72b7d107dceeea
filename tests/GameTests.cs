/*
 * Drives whole scenes through the frame loop and checks the game by the lines the scripts log to
 * standard output, which the constructor captures, and by the state left on objects. Time passes
 * only through Application.Frame, so Program.Wait(s) runs s × 60 frames of 1/60 s each. Each test
 * starts from a stored best of 0 and English, and loads a scene before it checks anything, since
 * engine and script statics carry over between tests.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts share static state, so all tests stay in this one class, which xunit runs in turn.
public class GameTests {
	StringWriter output = new StringWriter();
	string Out => output.ToString();

	public GameTests () {
		Program.Register();
		// Resetting the stored best keeps a best from an earlier test out of the new-best, rank
		// and save checks.
		PlayerPrefs.SetFloat("bestscore", 0);
		Application.systemLanguage = SystemLanguage.English;
		System.Console.SetOut(output);
	}

	/// <summary>
	/// Frame clears Input.touch at its end, so each call is a single one-frame press.
	/// </summary>
	static void Tap () {
		Input.touch = true;
		Application.Frame();
	}
	static GameObject Find (string name) => GameObject.all.First(g => g.name == name);
	/// <summary>
	/// Only Instantiate's copies carry the "(Clone)" suffix, so the inactive placeholders are left
	/// out.
	/// </summary>
	static GameObject[] Blocks () => GameObject.all.Where(g => g.name.EndsWith("(Clone)")).ToArray();
	// Loads "main" and starts the run; with no collider the player can't be hit.
	static personCon Play (bool hittable = true) {
		Application.LoadLevel("main");
		if (!hittable) Object.Destroy(personCon.self.GetComponent<Collider>());
		Tap();
		return personCon.self;
	}

	[Fact]
	public void MenuShowsSpritesAndBanner () {
		Application.LoadLevel("menu");
		Application.Frame();
		Assert.Contains("showAdmob()", Out);
		Assert.Contains("title sprite: Title", Out);
		Assert.Contains("review sprite: review", Out);
		Assert.False(Find("rank").activeSelf);
	}

	[Fact]
	public void StartGameLoadsMainAndTapStartsRun () {
		Application.LoadLevel("menu");
		Program.Press("startGame");
		Assert.Contains("LoadLevel main", Out);
		Assert.Equal(0, personCon.self.block_speed);
		Tap();
		Assert.Equal(3, personCon.self.block_speed);
	}

	[Fact]
	public void ObstaclesComeFromRightAndGoPastLeft () {
		personCon p = Play(false);
		Application.Frame();
		GameObject block = Blocks().Single();
		Assert.Equal(Define.w + 0.5F, block.transform.position.x);
		Assert.Equal(2, Define.w);
		Program.Wait(0.5F);
		// At block_speed 3, 0.5 s moves the obstacle 1.5, from 2.5 to 1.0, compared to one decimal
		// place.
		Assert.Equal(2.5F - 0.5F * p.block_speed, block.transform.position.x, 1);
		Program.Wait(1.1F);
		Assert.DoesNotContain(block, GameObject.all);
		// The destroyed obstacle keeps its last position, just past the left edge at -2, within
		// about one frame's step of 3/60 = 0.05.
		Assert.InRange(block.transform.position.x, -2.06F, -2F);
	}

	[Fact]
	public void TimedTapJumpsObstacleAndScoreCountsSeconds () {
		personCon p = Play();
		Program.Wait(0.8F);
		Assert.Equal(0, p.score);
		// Airtime is 2 × 9 / 25 = 0.72 s, so the tap 0.3 s later comes in the air and no second
		// jump sound plays; after about 1.6 s in all, the score is 1.
		Tap();
		Program.Wait(0.3F);
		Tap();
		Program.Wait(0.5F);
		Assert.Single(Regex.Matches(Out, "play jump"));
		Assert.True(p.block_speed > 0);
		Assert.Equal(1, p.score);
	}

	[Fact]
	public void TouchingObstacleEndsRun () {
		personCon p = Play();
		Program.Wait(1.5F);
		// Here the collider is kept, so the first obstacle reaches the runner within 1.5 s; the
		// later tap no longer restarts the run.
		Assert.Equal(0, p.block_speed);
		Assert.Contains("play fail", Out);
		Assert.True(p.gameover_obj.activeSelf);
		Tap();
		Assert.Equal(0, p.block_speed);
	}

	[Fact]
	public void GameOverCountsUpAndKeepsNewBest () {
		PlayerPrefs.SetFloat("bestscore", 2);
		personCon p = Play(false);
		// The tap frame plus 180 frames make 181/60 ≈ 3.02 s, so the score is 3; the panel may
		// never show 4, and best rises from the stored 2 to 3 and is saved.
		Program.Wait(3);
		p.GameisOver();
		Program.Wait(5);
		Assert.Contains("score text: score: 3", Out);
		Assert.DoesNotContain("score: 4", Out);
		Assert.Contains("best text: best: 2", Out);
		Assert.Contains("best text: best: 3", Out);
		Assert.True(Find("new").activeSelf);
		Assert.Equal(3, p.best);
		Assert.Equal(3, PlayerPrefs.GetFloat("bestscore"));
	}

	[Fact]
	public void ButtonsShareReviewAndReplay () {
		personCon p = Play();
		p.GameisOver();
		Application.Frame();
		// Deleting the file first means the check can only read a file written by this share.
		File.Delete(SDK.PngPath);
		Program.Press("Shares");
		Program.Wait(0.1F);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(SDK.PngPath).Take(4));
		// The share call is logged only after a further delay: not within 0.1 s, but within 0.6 s.
		Assert.DoesNotContain("FenXiang", Out);
		Program.Wait(0.5F);
		Assert.Contains(".FenXiang_JieTu()", Out);
		Program.Press("Review");
		Assert.Contains(".Review()", Out);
		Program.Press("startGame");
		Assert.NotSame(p, personCon.self);
		Assert.Contains("LoadLevel main", Out);
	}

	[Fact]
	public void PlayAudioKeepsOneSourcePerClip () {
		Application.LoadLevel("menu");
		PlayAudio a = PlayAudio.self;
		a.play_loading(a.jump);
		AudioSource s = a.GetAudioSoure(a.jump);
		a.stop_loading(a.jump);
		Assert.False(s.isPlaying);
		a.play_loading(a.jump);
		Assert.True(s.isPlaying);
		// Replaying the clip reuses its source, so "play jump" is logged twice while only one
		// object named jump exists.
		Assert.Equal(2, Regex.Matches(Out, "play jump").Count);
		Assert.Single(GameObject.all, g => g.name == "jump");
		a.backgroundMute();
		Assert.True(a.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void BackQuitsAndPauseSavesOnlyBeatenBest () {
		PlayerPrefs.SetFloat("bestscore", 2);
		Play(false);
		Input.key = KeyCode.Escape;
		Application.Frame();
		Assert.Contains(".Quit()", Out);
		Program.Wait(1);
		Program.Pause();
		// About 1 s in, the score 1 is below the stored 2, so pausing keeps 2; about 3 s in,
		// pausing saves 3.
		Assert.Equal(2, PlayerPrefs.GetFloat("bestscore"));
		Program.Wait(2);
		Program.Pause();
		Assert.Equal(3, PlayerPrefs.GetFloat("bestscore"));
	}

	[Fact]
	public void ObstacleKindsGrowWithScore () {
		Application.LoadLevel("main");
		blockCreate create = Find("blockCreate").GetComponent<blockCreate>();
		MethodInfo make = typeof(blockCreate).GetMethod("Create", BindingFlags.Instance | BindingFlags.NonPublic);
		// Each score is paired with the number of distinct obstacle kinds expected among 300
		// spawns, enough to make every allowed kind all but certain to appear.
		foreach ((int score, int kinds) in new[] { (9, 4), (10, 7), (20, 12) }) {
			personCon.self.score = score;
			for (int i = 0; i < 300; i++) create.StartCoroutine((IEnumerator)make.Invoke(create, null));
			Assert.Equal(kinds, Blocks().Select(g => g.name).Distinct().Count());
			foreach (GameObject g in Blocks()) Object.Destroy(g);
		}
	}

	[Fact]
	public void FullScreenAdOnEveryEighthGameOver () {
		// Starting the counter at 6 makes these the seventh and eighth game overs, and only the
		// eighth may log the full-screen ad.
		GameOverCon.gameoverTimes = 6;
		for (int i = 7; i <= 8; i++) {
			Play().GameisOver();
			Application.Frame();
			Assert.Equal(i == 8, Out.Contains("showAdmobFull()"));
		}
	}

	[Fact]
	public void RankOnlyOutsideChinaWithBest () {
		personCon p = Play(false);
		Program.Wait(2);
		p.GameisOver();
		Program.Wait(4);
		Program.Press("Rank");
		Assert.DoesNotContain("openRank", Out);
		Assert.DoesNotContain("submitScore", Out);
		// The second run scores only 1, so no new best is shown, and the submitted 2 is the best
		// kept from the first run.
		p = Play(false);
		PlayAudio.self.isChina = false;
		Program.Wait(1);
		p.GameisOver();
		Program.Wait(4);
		Assert.True(Find("rank").activeSelf);
		Assert.False(Find("new").activeSelf);
		Assert.Contains(".submitScore(2)", Out);
		Program.Press("Rank");
		Assert.Contains(".openRank()", Out);
	}

	[Fact]
	public void ShareCallFollowsSystemLanguage () {
		Application.LoadLevel("menu");
		// The language is switched after the scene loads; the plain FenXiang call must be logged,
		// and none containing JieTu.
		Application.systemLanguage = SystemLanguage.Chinese;
		SDK.FenXiang();
		Assert.Contains(".FenXiang()", Out);
		Assert.DoesNotContain("JieTu", Out);
	}

	[Fact]
	public void BackgroundMusicIsQuieterAndUnplayedClipHasNoSource () {
		Application.LoadLevel("menu");
		PlayAudio a = PlayAudio.self;
		// A clip has no source until first played; a clip named bg_music then plays at volume 0.3,
		// the fail clip at 1.
		Assert.Null(a.GetAudioSoure(a.fail));
		AudioClip music = new AudioClip { name = "bg_music" };
		a.play_loading(music);
		a.play_loading(a.fail);
		Assert.Equal(0.3F, a.GetAudioSoure(music).volume);
		Assert.Equal(1F, a.GetAudioSoure(a.fail).volume);
	}
}

/*
 * Drives the game through text commands (click, wait, swipe, key) passed to Program.Command and
 * checks both the console log, captured into a StringWriter, and the scene objects looked up by
 * name. Each test resets the engine, writes the saved best and the tutorial flag to PlayerPrefs,
 * then starts the program with a seed so the pitch sequence repeats. Play clears the captured log
 * before each batch, so the string it returns holds only that batch's lines. Tests run one at a
 * time because the engine, PlayerPrefs, console output and environment variables are shared static
 * state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Kayac.Lobi.SDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test a job of ../shared/DESIGN.md, played from the start through the scenes that host/ builds,
// then the rules that the jobs rest on.
public class JobTests
{
	readonly StringWriter output = new StringWriter ();

	/// <summary>
	/// xUnit builds a new instance for every test, so this runs before each one: a fresh temporary
	/// XDG_DATA_HOME keeps anything stored under it from carrying over, and LANG is put back to
	/// C.UTF-8, which the how-to-play test expects for the default picture.
	/// </summary>
	public JobTests ()
	{
		Environment.SetEnvironmentVariable ("XDG_DATA_HOME", Directory.CreateTempSubdirectory ().FullName);
		Environment.SetEnvironmentVariable ("LANG", "C.UTF-8");
		LobiCoreBridge.ready = true;
		// Every log line the game writes to the console lands in output, which Play and the
		// assertions read.
		Console.SetOut (output);
	}

	// 保存済みのベストを書いてから起動する
	void Start (int best = 0, bool tutorialDone = true, int seed = 1)
	{
		Engine.Reset ();
		PlayerPrefs.SetInt ("homeruncenter", best);
		PlayerPrefs.SetInt ("homeruncenter_tuto", tutorialDone ? 1 : 0);
		// Saving before Program.Start lets the title read these values on startup.
		PlayerPrefs.Save ();
		Program.Start (seed);
	}

	// 一球目が投げられたところまで
	GameController ToGame (int best = 0, int seed = 1)
	{
		Start (best, seed: seed);
		// The scene switch lands 0.5 s after the click, so 0.6 s reaches the game scene. The
		// play-ball intro then runs until about 3.6 s in total, so 2.95 s more is enough for the
		// first ball to be pitched.
		Play ("click Canvas SelectPlay", "wait 0.6", "wait 2.95");
		return Find<GameController> ("GameController");
	}

	string Play (params string[] commands)
	{
		// Clearing first means the returned text holds only the lines from these commands.
		output.GetStringBuilder ().Clear ();
		foreach (var command in commands)
			Program.Command (command);
		return output.ToString ();
	}

	static T Find<T> (string name) => GameObject.Find (name).GetComponent<T> ();

	// 三フレーム後のバットが出るときに球が x にあるようスワイプする。高さで振り方を選ぶ
	string SwingAt (float x)
	{
		var ball = GameObject.Find ("ball(Clone)").transform;
		float last;
		// Each pass steps one frame and measures how far the ball moved, as last minus now. Now
		// minus three such steps predicts where the ball will be when the bat comes out. The loop
		// stops once that prediction reaches x or goes past it. Example with x = -0.115 and 0.05
		// per frame: at 0.04 the prediction is -0.11, so the loop goes on; at -0.01 it is -0.16,
		// so the loop stops.
		do {
			last = ball.localPosition.x;
			Play ("wait 0.0167");
		} while (ball.localPosition.x - 3 * (last - ball.localPosition.x) > x);
		var y = ball.localPosition.y;
		// Above -0.3 the swipe goes up, below -0.5 it goes down, and in between it goes sideways.
		// These match ColliderUp, ColliderDown and ColliderMiddle in the swipe test.
		return Play (y > -0.3f ? "swipe 0 100" : y < -0.5f ? "swipe 0 -100" : "swipe 100 0");
	}

	[Fact]
	public void TitleOpensWithBestBannerAndFirstRunWindow ()
	{
		LobiCoreBridge.ready = false;
		// On a first run with the bridge not ready, the title logs a ranking line, hides the best
		// label behind the how-to-play window and stores the tutorial flag as done.
		Start (best: 7, tutorialDone: false);
		Assert.Contains ("banner ad loaded: YOUR_ANDROID_BANNER_AD_UNIT_ID at Bottom", output.ToString ());
		Assert.Contains ("ranking shown", output.ToString ());
		Assert.Equal ("7", Find<UILabel> ("best").text);
		Assert.Equal (0f, Find<UILabel> ("best").color.a);
		Assert.True (GameObject.Find ("HowToPlayWindow"));
		Assert.Equal (1, PlayerPrefs.GetInt ("homeruncenter_tuto"));

		LobiCoreBridge.ready = true;
		PlayerPrefs.Save ();
		output.GetStringBuilder ().Clear ();
		// The engine is not reset here, so the flag saved by the first run holds. The second start
		// opens no window, the best label is fully visible, and no ranking line is logged.
		Program.Start (1);
		Assert.DoesNotContain ("ranking shown", output.ToString ());
		Assert.False (GameObject.Find ("HowToPlayWindow"));
		Assert.Equal (1f, Find<UILabel> ("best").color.a);
	}

	[Fact]
	public void PlayLoadsTheGameHalfASecondAfterTheTransition ()
	{
		Start ();
		// At 0.45 s only the button sound and the transition are logged. The next 0.1 s crosses
		// the 0.5 s mark, where the game scene loads.
		var text = Play ("click Canvas SelectPlay", "wait 0.45");
		Assert.Contains ("sound BUTTON\ntransition\n", text);
		Assert.DoesNotContain ("scene Game", text);
		Assert.Contains ("scene Game", Play ("wait 0.1"));
	}

	[Theory]
	[InlineData ("C.UTF-8", "howtoplay")]
	[InlineData ("ko_KR.UTF-8", "howtoplay_ko")]
	public void HowToPlayOpensOverTheBestInTheSystemLanguage (string lang, string picture)
	{
		Start ();
		// LANG is changed after startup, so the picture's language is read when the button is
		// clicked.
		Environment.SetEnvironmentVariable ("LANG", lang);
		Play ("click Canvas SelectHowtoPlay");
		Assert.Equal (picture, Find<Image> ("HowToPlayWindow").sprite.name);
		Assert.Equal (0f, Find<UILabel> ("best").color.a);
		Play ("click HowToPlayWindow CloseWindow");
		Assert.False (GameObject.Find ("HowToPlayWindow"));
		Assert.Equal (1f, Find<UILabel> ("best").color.a);
	}

	[Fact]
	public void RankingSendsTheBestOnlyOnTheFirstRequest ()
	{
		Start (best: 7);
		// The first request sends the best before showing the ranking. The second only shows it.
		Assert.Contains ("ranking sent: homeruncenter_homerun 7\nhomeruncenter_homerun Success\nranking shown: homeruncenter_homerun 7", Play ("click Canvas SelectRanking"));
		var again = Play ("click Canvas SelectRanking");
		Assert.DoesNotContain ("ranking sent", again);
		Assert.Contains ("ranking shown", again);
	}

	[Fact]
	public void OtherAppsOpensTheStore ()
	{
		Start ();
		Assert.Contains ("open URL https://store.example/search?q=sample-developer&c=apps", Play ("click Canvas SelectOtherApp"));
	}

	[Fact]
	public void SixthBackKeyShowsTheExitAdAndClosingItQuits ()
	{
		Start ();
		// Five presses show nothing. The sixth shows the interstitial, and Engine.quit is already
		// set by the end of that same batch.
		Assert.DoesNotContain ("shown", Play (Enumerable.Repeat ("key Escape", 5).ToArray ()));
		Assert.Contains ("interstitial ad shown: YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID\n", Play ("key Escape"));
		Assert.True (Engine.quit);
	}

	[Fact]
	public void GameStartsWithPlayBallThenUiAndTheFirstPitch ()
	{
		Start ();
		// At 0.6 s the game scene is up but its UI is not. At 1.6 s the play-ball sign is shown
		// with no ball. At 3.6 s the sign is gone and the UI and first ball are in place, with
		// still only one SoundManager.
		Play ("click Canvas SelectPlay", "wait 0.6");
		Assert.False (GameObject.Find ("homerun"));
		Assert.Contains ("sound PLAYBALL", Play ("wait 1"));
		Assert.True (GameObject.Find ("playball(Clone)"));
		Assert.False (GameObject.Find ("ball(Clone)"));
		Play ("wait 2");
		Assert.False (GameObject.Find ("playball(Clone)"));
		Assert.True (GameObject.Find ("homerun"));
		Assert.True (GameObject.Find ("btnPause"));
		Assert.True (GameObject.Find ("ball(Clone)"));
		Assert.Single (GameObject.FindGameObjectsWithTag ("SoundManager"));
	}

	[Theory]
	[InlineData (1, 0f)]
	[InlineData (5, 0.4f)]
	[InlineData (2, -0.4f)]
	public void PitchFlashesItsArrowAndChangedPitchesMoveTwoSlotsAtTheBar (int seed, float change)
	{
		// Seed 1 gives a straight pitch, seed 5 one that rises by 0.4 and seed 2 one that drops by
		// 0.4. The arrow starts at the ball's height, to three decimals.
		ToGame (seed: seed);
		var y = GameObject.Find ("ball(Clone)").transform.localPosition.y;
		Assert.Equal (y, GameObject.Find ("ballGoal").transform.localPosition.y);
		Assert.Equal (y, GameObject.Find ("yajirusi(Clone)").transform.localPosition.y, 3);
		// After 0.7 s the arrow is gone and the ball is left of 0.7, by which point the goal has
		// moved by the change.
		Play ("wait 0.7");
		Assert.False (GameObject.Find ("yajirusi(Clone)"));
		Assert.True (GameObject.Find ("ball(Clone)").transform.localPosition.x < 0.7f);
		Assert.Equal (y + change, GameObject.Find ("ballGoal").transform.localPosition.y, 3);
	}

	[Theory]
	[InlineData ("100 0", "ColliderMiddle")]
	[InlineData ("0 100", "ColliderUp")]
	[InlineData ("0 -100", "ColliderDown")]
	[InlineData ("-100 0", null)]
	public void SwipeSwingsTheBatItsWay (string swipe, string bat)
	{
		ToGame ();
		var bats = new [] { "ColliderUp", "ColliderMiddle", "ColliderDown" };
		// Right, up and down each enable only their collider and play the swing sound. A leftward
		// swipe does neither. After 0.1 s every collider is off again.
		var text = Play ("swipe " + swipe);
		Assert.Equal (bat == null ? new string[0] : new [] { bat }, bats.Where (b => Find<BoxCollider2D> (b).enabled));
		Assert.Equal (bat != null, text.Contains ("sound SWING"));
		Play ("wait 0.1");
		Assert.DoesNotContain (bats, b => Find<BoxCollider2D> (b).enabled);
	}

	[Fact]
	public void TimedSwingHitsAHomeRunPastTheBestThenTheNextPitchComes ()
	{
		var game = ToGame ();
		var ball = GameObject.Find ("ball(Clone)");
		// -0.115 falls inside the home-run window, between -0.15 and -0.1 in the judge test.
		// Starting from a best of 0, the label then shows 1.
		Assert.Contains ("sound HIT\nsound CHEER", SwingAt (-0.115f));
		Assert.Equal (1, game.homerun);
		Assert.Equal ("1", Find<UILabel> ("best").text);
		Assert.True (GameObject.Find ("homerunEffect(Clone)"));
		Assert.True (GameObject.Find ("starParticle(Clone)"));
		Play ("wait 1.1");
		// 1.1 s later the hit ball's object is destroyed, a new ball is pitched and no miss has
		// been counted.
		Assert.False (ball);
		Assert.True (GameObject.Find ("ball(Clone)"));
		Assert.Equal (0, game.miss);
	}

	[Fact]
	public void ThirdMissEndsTheGameWithTheWhistleAndTheWindow ()
	{
		var game = ToGame ();
		var text = "";
		// Splitting on "sound MIT" gives one more piece than there are matches, so three misses
		// leave four pieces.
		while (!GameObject.Find ("endEffect(Clone)"))
			text += Play ("wait 0.1");
		Assert.Equal (3, game.miss);
		Assert.Equal (3, text.Split ("sound MIT").Length - 1);
		Assert.False (GameObject.Find ("GameOverWindow"));
		// The game-over window and its whistle come about 0.55 s after the end effect. By then the
		// pause button is transparent.
		Assert.Contains ("sound HUE", text + Play ("wait 0.55"));
		Assert.True (GameObject.Find ("GameOverWindow"));
		Assert.Equal (0f, Find<Image> ("btnPause").color.a);
	}

	[Fact]
	public void PauseStopsTimeUntilResumeAndRetryReloads ()
	{
		ToGame ();
		var ball = GameObject.Find ("ball(Clone)").transform;
		Play ("click Canvas SelectPause");
		// While paused the ball stays put through a full second of waiting. After resume it moves
		// again within 0.1 s.
		var x = ball.localPosition.x;
		Play ("wait 1");
		Assert.Equal (x, ball.localPosition.x);
		Assert.Equal (0f, Find<Image> ("btnPause").color.a);
		Assert.True (GameObject.Find ("PauseWindow"));
		Play ("click PauseWindow SelectResume", "wait 0.1");
		Assert.False (GameObject.Find ("PauseWindow"));
		Assert.Equal (1f, Find<Image> ("btnPause").color.a);
		Assert.NotEqual (x, ball.localPosition.x);
		Assert.Contains ("scene Game", Play ("click Canvas SelectPause", "click PauseWindow SelectRetry"));
		// Retrying from the pause window reloads the scene, and the test expects the time scale to
		// be 1 again afterwards.
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void GameOverButtonsShareRankAndRetry ()
	{
		var game = ToGame (best: 4);
		// With two misses already counted, the next miss ends the game, and 5 s is enough for the
		// game-over window to appear.
		game.miss = 2;
		Play ("wait 5");
		// シェアは書かれたばかりの画を待つ。二度目は一度目の画を使わない
		var image = Path.Combine (Application.persistentDataPath, "image.png");
		// Each share writes a screenshot and shares it one frame later. Two rounds check that
		// every share waits for its own newly written picture.
		for (int i = 0; i < 2; i++)
			Assert.Contains ("screenshot " + image + "\nshare: // HomerunCenter // My Best : 4 #HomerunCenter  https://play.google.com/store/apps/details?id=com.example.homeruncenter " + image + "\n", Play ("click GameOverWindow SelectShare", "wait 0.0167"));
		// The game ends with no home runs against a best of 4, so 4 is what gets sent.
		Assert.Contains ("ranking sent: homeruncenter_homerun 4\nhomeruncenter_homerun Success\nranking shown", Play ("click GameOverWindow SelectRanking"));
		Assert.Contains ("scene Game", Play ("click GameOverWindow SelectRetry"));
	}

	[Fact]
	public void EverySixthInterstitialRequestShowsOneAndClosingLoadsNewOnes ()
	{
		ToGame ();
		// Each pause/resume cycle is one interstitial request. Only the sixth shows an ad, and a
		// new one is loaded right after.
		for (int i = 1; i <= 6; i++) {
			var text = Play ("click Canvas SelectPause", "click PauseWindow SelectResume");
			Assert.Equal (i == 6, text.Contains ("interstitial ad shown: YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID\ninterstitial ad loaded"));
		}
	}

	[Fact]
	public void OneSoundManagerPlaysOnFreeSourcesUntilSwitchedOff ()
	{
		Start ();
		// Going back to the title through the pause window keeps a single SoundManager.
		Play ("click Canvas SelectPlay", "wait 3.5", "click Canvas SelectPause", "click PauseWindow SelectTitle", "wait 0.1");
		Assert.Single (GameObject.FindGameObjectsWithTag ("SoundManager"));
		var sound = SoundManager.Instance;
		// Play with no commands only clears the log, so the next assertion sees just these four
		// calls, one line each.
		Play ();
		sound.PlayBGM (SoundManager.ENUM_BGM.TITLE);
		sound.PlaySE (SoundManager.ENUM_SE.HIT);
		sound.PlaySE (SoundManager.ENUM_SE.HIT);
		sound.PlayVoice (SoundManager.ENUM_VOICE.HOMERUN);
		Assert.Equal ("sound TITLE\nsound HIT\nsound HIT\nsound HOMERUN\n", output.ToString ());
		Play ("wait 0.0167");
		Assert.Equal (0.6f, sound.GetComponent<AudioSource> ().volume);
		Play ("click SoundManager ChangeSoundActive");
		Assert.False (sound.GetComponent<AudioSource> ().isPlaying);
		// The engine is not reset, so the switched-off state carries into the new title, where a
		// button click normally logs a sound but now logs none.
		Program.Start (1);
		Assert.DoesNotContain ("sound", Play ("click Canvas SelectOtherApp"));
	}

	[Fact]
	public void ViewportCameraFollowsItsCorners ()
	{
		ToGame ();
		var view = Find<Camera> ("Viewport Camera");
		// Corners at x ±1.065 with y 0.8 and -0.4 must give, after one frame, the rect (0.25, 0.5,
		// 0.5, 0.5) and an orthographic size of 0.5, each within 0.001.
		GameObject.Find ("TopLeft").transform.localPosition = new Vector3 (-1.065f, 0.8f, 0f);
		GameObject.Find ("BottomRight").transform.localPosition = new Vector3 (1.065f, -0.4f, 0f);
		Play ("wait 0.0167");
		Assert.Equal (new [] { 0.25f, 0.5f, 0.5f, 0.5f, 0.5f }, new [] { view.rect.x, view.rect.y, view.rect.width, view.rect.height, view.orthographicSize }, (a, b) => Math.Abs (a - b) < 0.001f);
	}

	[Fact]
	public void HomeRunEffectGoesAfterThreeSecondsAndTheStarWhenItEnds ()
	{
		ToGame ();
		// Sending the message directly starts the effects without a swing. The star is there at
		// 0.5 s and gone by 1.5 s. The home-run effect is still there at 1.5 s and gone by 3.1 s.
		GameObject.Find ("ball(Clone)").SendMessage ("Action_Homerun");
		Play ("wait 0.5");
		Assert.True (GameObject.Find ("starParticle(Clone)"));
		Play ("wait 1");
		Assert.False (GameObject.Find ("starParticle(Clone)"));
		Assert.True (GameObject.Find ("homerunEffect(Clone)"));
		Play ("wait 1.6");
		Assert.False (GameObject.Find ("homerunEffect(Clone)"));
	}

	// ホームラン窓が先に判定されるので境目 -0.15 はホームラン
	[Theory]
	[InlineData (-0.1f, 1, 0, 0)]
	[InlineData (-0.15f, 1, 0, 0)]
	[InlineData (-0.2f, 0, 1, 0)]
	[InlineData (-0.05f, 0, 0, 1)]
	[InlineData (-0.24f, 0, 0, 1)]
	public void BallXAtContactJudgesHomeRunHitOrFoul (float x, int homerun, int hit, int foul)
	{
		var game = ToGame ();
		var ball = GameObject.Find ("ball(Clone)");
		// Placing the ball and sending HitBatAction skips the swing, so only the ball's x decides
		// the result. The ball's collider is switched off so it cannot register a second contact.
		ball.transform.localPosition = new Vector3 (x, -0.4f, 0f);
		ball.SendMessage ("HitBatAction");
		Assert.Equal (new [] { homerun, hit, foul }, new [] { game.homerun, game.hit, game.foul });
		Assert.False (ball.GetComponent<CircleCollider2D> ().enabled);
	}

	[Theory]
	[InlineData (10, 1.7f)]
	[InlineData (11, 2.0f)]
	[InlineData (31, 2.5f)]
	public void PitchSpeedTierFollowsTheHomeRuns (int homeruns, float top)
	{
		var game = ToGame ();
		game.homerun = homeruns;
		// Ninety throws give the random speeds enough samples for their maximum to land within 0.2
		// of the tier's top: 1.7 at 10 home runs, 2.0 at 11 and 2.5 at 31.
		for (int i = 0; i < 90; i++)
			game.ThrowBall ();
		Play ("wait 0.0167");
		// The speed sits in a private field, so it is read through reflection from every object
		// that has a BallManager.
		var data = typeof (BallManager).GetField ("ball", BindingFlags.NonPublic | BindingFlags.Instance);
		var speeds = Engine.objects.Select (o => o.GetComponent<BallManager> ()).Where (b => b).Select (b => ((BallManager.BallData) data.GetValue (b)).speed);
		Assert.InRange (speeds.Max (), top - 0.2f, top);
	}

	[Theory]
	[InlineData (5, 5)]
	[InlineData (2, 3)]
	public void GameOverSavesAndSendsTheBestOnlyWhenBeaten (int best, int saved)
	{
		var game = ToGame (best);
		// Three home runs with two misses already counted. A best of 5 is kept and nothing is
		// sent, while a best of 2 is replaced by 3 and 3 is sent.
		game.homerun = 3;
		game.miss = 2;
		var text = Play ("wait 5");
		Assert.True (GameObject.Find ("GameOverWindow"));
		Assert.Equal (saved, PlayerPrefs.GetInt ("homeruncenter"));
		Assert.Equal (saved != best, text.Contains ("ranking sent: homeruncenter_homerun 3\nhomeruncenter_homerun Success\n"));
	}

	[Fact]
	public void SwipesAreIgnoredWhilePaused ()
	{
		ToGame ();
		var line = Find<LineRenderer> ("batter");
		Assert.DoesNotContain ("sound SWING", Play ("click Canvas SelectPause", "swipe 100 0"));
		// The mouse is held down while paused, so the batter's line stays hidden. It appears only
		// after resume, with the same held input.
		Input.mouseDown = Input.mouseHeld = true;
		Play ("wait 0.0167");
		Assert.False (line.enabled);
		Play ("click PauseWindow SelectResume", "wait 0.0167");
		Assert.True (line.enabled);
	}
}

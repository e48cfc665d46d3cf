// The start: does the engine's part. Builds the Title and Game scenes that the scripts expect, loads Title,
// then plays the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float FRAME = 1f / 60f;

	public static void Main (string[] args)
	{
		int seed = Array.IndexOf (args, "--seed");
		Start (seed >= 0 ? int.Parse (args [seed + 1]) : Environment.TickCount);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Command (line);
		PlayerPrefs.Save ();
	}

	public static void Start (int seed)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset ();
		UnityEngine.Random.InitState (seed);
		Engine.scenes ["Title"] = Title;
		Engine.scenes ["Game"] = Game;
		new GameObject ("AdmobObject").AddComponent<AdmobManager> ();
		Engine.LoadScene ("Title");
		Engine.Step (FRAME);
	}

	public static void Command (string line)
	{
		var word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault ()) {
		case "wait":
			for (int n = (int) Math.Round (float.Parse (word [1]) / FRAME); n > 0 && !Engine.quit; n--)
				Engine.Step (FRAME);
			break;
		case "click":
			var target = GameObject.Find (word [1]);
			if (target)
				target.SendMessage (word [2]);
			else
				Console.WriteLine ("no " + word [1]);
			Engine.Step (FRAME);
			break;
		case "swipe":
			var centre = new Vector3 (Screen.width / 2f, Screen.height / 2f, 0f);
			Input.mousePosition = centre;
			Input.mouseDown = Input.mouseHeld = true;
			Engine.Step (FRAME);
			Input.mouseDown = false;
			Input.mousePosition = centre + new Vector3 (float.Parse (word [1]), float.Parse (word [2]), 0f);
			Engine.Step (FRAME);
			Input.mouseHeld = false;
			Input.mouseUp = true;
			Engine.Step (FRAME);
			Input.mouseUp = false;
			break;
		case "key":
			Input.key = Enum.Parse<KeyCode> (word [1]);
			Engine.Step (FRAME);
			Input.key = KeyCode.None;
			break;
		case "look":
			foreach (var go in Engine.objects.Where (o => o.activeInHierarchy))
				Console.WriteLine (Look (go));
			break;
		case null:
			break;
		default:
			Console.WriteLine ("commands: wait SECONDS, click OBJECT METHOD, swipe DX DY, key NAME, look");
			break;
		}
	}

	static string Look (GameObject go)
	{
		var p = go.transform.position;
		var text = $"{go.name} ({p.x:0.###}, {p.y:0.###})";
		var label = go.GetComponent<UILabel> ();
		var image = go.GetComponent<Image> ();
		var sprite = go.GetComponent<SpriteRenderer> ();
		var camera = go.GetComponent<Camera> ();
		if (label)
			text += $" label \"{label.text}\" alpha {label.color.a:0.##}";
		if (image)
			text += $" image {image.sprite?.name} alpha {image.color.a:0.##}";
		if (sprite)
			text += $" sprite {sprite.sprite?.name} alpha {sprite.color.a:0.##}";
		if (camera)
			text += $" camera ({camera.rect.x:0.###}, {camera.rect.y:0.###}, {camera.rect.width:0.###}, {camera.rect.height:0.###}) size {camera.orthographicSize:0.###}";
		return text;
	}

	static GameObject Make (string name, float x = 0f, float y = 0f, GameObject parent = null)
	{
		var go = new GameObject (name);
		if (parent)
			go.transform.SetParent (parent.transform);
		go.transform.localPosition = new Vector3 (x, y, 0f);
		return go;
	}

	static GameObject Prefab (GameObject go)
	{
		Engine.MakePrefab (go);
		return go;
	}

	static GameObject Picture (string name)
	{
		var go = Make (name);
		go.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
		return go;
	}

	static BoxCollider2D Box (string name, float x, float y, float width, float height, GameObject parent = null)
	{
		var box = Make (name, x, y, parent).AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (width, height);
		return box;
	}

	// 効果音などは ENUM の名前の空のクリップ
	static GameObject Sound ()
	{
		var go = Make ("SoundManager");
		go.tag = "SoundManager";
		var sound = go.AddComponent<SoundManager> ();
		sound.SE = Clips<SoundManager.ENUM_SE> ();
		sound.BGM = Clips<SoundManager.ENUM_BGM> ();
		sound.Voice = Clips<SoundManager.ENUM_VOICE> ();
		return go;
	}

	static AudioClip[] Clips<T> () where T : struct, Enum
	{
		return Enum.GetNames<T> ().Select (n => new AudioClip { name = n }).ToArray ();
	}

	static void Title ()
	{
		var canvas = Make ("Canvas");
		var title = canvas.AddComponent<TitleManager> ();
		title.trans = canvas.AddComponent<EMTransition> ();
		title.best = Make ("best", 0f, -1f).AddComponent<UILabel> ();
		var window = Make ("howtoplay");
		var howtoplay = window.AddComponent<Howtoplay> ();
		howtoplay.howtobg = window.AddComponent<Image> ();
		howtoplay.bgSprite = new [] { new Sprite { name = "howtoplay" }, new Sprite { name = "howtoplay_ko" } };
		title.howtoplayWindow = Prefab (window);
		Sound ();
	}

	static void Game ()
	{
		var game = Make ("GameController").AddComponent<GameController> ();
		var ball = Picture ("ball");
		var pitch = ball.AddComponent<BallManager> ();
		ball.AddComponent<CircleCollider2D> ().radius = 0.05f;
		pitch.homerunEffect = Prefab (Picture ("homerunEffect"));
		pitch.homerunEffect.AddComponent<Effect> ();
		pitch.yajirusi = Prefab (Picture ("yajirusi"));
		pitch.yajirusi.AddComponent<Arrow> ();
		pitch.goal = Prefab (Make ("goal"));
		game.ball = Prefab (ball);
		game.endEffect = Prefab (Picture ("endEffect"));
		game.endEffect.AddComponent<EndEffect> ();
		var whistle = game.endEffect.AddComponent<Animator> ();
		whistle.clips ["End"] = new [] { (0f, "PlayWhisle") };
		whistle.defaultClip = "End";
		game.playballGraphic = Prefab (Picture ("playball"));
		game.gameOver = Prefab (Make ("gameOver"));
		game.gameOver.AddComponent<GameOverManager> ();
		game.soundManager = Prefab (Sound ());

		game.ngui = Make ("UI Root");
		UILabel Label (string name, float x) => Make (name, x, 1.1f, game.ngui).AddComponent<UILabel> ();
		game.ugui = Make ("Canvas");
		var ui = game.ugui.AddComponent<UIManager> ();
		ui.txtHomerun = Label ("homerun", -1.5f);
		ui.txtHit = Label ("hit", -0.8f);
		ui.txtFoul = Label ("foul", -0.1f);
		ui.txtMiss = Label ("miss", 0.6f);
		ui.txtBest = Label ("best", 1.3f);
		ui.starParticle = Prefab (Make ("starParticle", 1.3f, 1.1f));
		ui.starParticle.AddComponent<StarParticle> ();
		ui.starParticle.AddComponent<ParticleSystem> ();
		ui.pauseWindow = Prefab (Make ("pauseWindow"));
		ui.pauseWindow.AddComponent<PauseWindow> ();
		Make ("btnPause", 1.8f, 1.1f, game.ugui).AddComponent<Image> ().sprite = new Sprite { name = "btnPause" };

		// バッター。バットの当たりは上・中・下の球の高さと、ホームランとヒットの範囲の前後を覆う
		var batter = Picture ("batter");
		batter.tag = "CHARA";
		var player = batter.AddComponent<Player> ();
		batter.AddComponent<LineRenderer> ();
		var swing = batter.AddComponent<Animator> ();
		swing.clips ["TopSwing"] = new [] { (0f, "Swing"), (0f, "AppearUpCollider") };
		swing.clips ["MiddleSwing"] = new [] { (0f, "Swing"), (0f, "AppearMiddleCollider") };
		swing.clips ["DownSwing"] = new [] { (0f, "Swing"), (0f, "AppearDownCollider") };
		player.upCollider = Box ("ColliderUp", -0.16f, -0.1f, 0.36f, 0.4f, batter);
		player.middleCollider = Box ("ColliderMiddle", -0.16f, -0.4f, 0.36f, 0.2f, batter);
		player.downCollider = Box ("ColliderDown", -0.16f, -0.7f, 0.36f, 0.4f, batter);
		player.upCollider.enabled = player.middleCollider.enabled = player.downCollider.enabled = false;
		Box ("ballControllBar", 0.8f, -0.4f, 0.05f, 3f);
		Box ("Strike", -0.8f, -0.4f, 0.1f, 3f);

		var main = Make ("Main Camera", 0f, -0.4f);
		main.tag = "MainCamera";
		player.mainCamera = main.AddComponent<Camera> ();
		player.mainCamera.orthographicSize = 1.2f;
		var viewport = Make ("Viewport Camera").AddComponent<Camera> ().gameObject.AddComponent<UIViewport> ();
		viewport.topLeft = Make ("TopLeft", 1.2f, 1f).transform;
		viewport.bottomRight = Make ("BottomRight", 2f, 0.5f).transform;
	}
}

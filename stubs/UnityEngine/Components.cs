// Stand-in for the Unity engine's built-in components: Camera, 2D colliders, Animator, renderers,
// audio and particles. Nothing is drawn or heard; what a player would hear is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// 正投影。画面ピクセルとワールド座標を位置と orthographicSize で変換する
	public class Camera : Behaviour
	{
		public Rect rect = new Rect (0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		public static Camera main {
			get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); }
		}

		float Unit {
			get { return 2f * orthographicSize / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			return transform.position + new Vector3 ((p.x - Screen.width / 2f) * Unit, (p.y - Screen.height / 2f) * Unit, p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			var d = p - transform.position;
			return new Vector3 (d.x / Unit + Screen.width / 2f, d.y / Unit + Screen.height / 2f, d.z);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1f, 1f);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal bool Overlaps (BoxCollider2D box)
		{
			Vector3 p = transform.position, q = box.transform.position;
			float dx = Math.Max (Math.Abs (p.x - q.x) - box.size.x / 2f, 0f);
			float dy = Math.Max (Math.Abs (p.y - q.y) - box.size.y / 2f, 0f);
			return dx * dx + dy * dy <= radius * radius;
		}
	}

	// クリップはイベント (時刻, メソッド名) の並び。SetTrigger でそのクリップを再生する
	public class Animator : Behaviour
	{
		public Dictionary<string, (float time, string method)[]> clips = new Dictionary<string, (float, string)[]> ();
		public string defaultClip;
		(float time, string method)[] playing;
		float clock;
		int next;

		void Start ()
		{
			if (defaultClip != null)
				SetTrigger (defaultClip);
		}

		public void SetTrigger (string name)
		{
			playing = clips [name];
			clock = 0f;
			next = 0;
		}

		void Update ()
		{
			if (playing == null)
				return;
			clock += Time.deltaTime;
			while (next < playing.Length && playing [next].time <= clock)
				gameObject.SendMessage (playing [next++].method);
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = new Color (1f, 1f, 1f, 1f);
		public Sprite sprite;
	}

	public class LineRenderer : Behaviour
	{
		Vector3[] positions = new Vector3[0];

		public void SetVertexCount (int count) => Array.Resize (ref positions, count);

		public void SetPosition (int index, Vector3 position) => positions [index] = position;
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	// 音は時間の倍率に関係なく鳴る
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		float end;

		public bool isPlaying {
			get { return Time.unscaledTime < end; }
		}

		public void Play ()
		{
			if (clip == null)
				return;
			if (!mute)
				Console.WriteLine ("sound " + clip.name);
			end = Time.unscaledTime + clip.length;
		}

		public void Stop () => end = 0f;
	}

	public class ParticleSystem : Behaviour
	{
		public float duration = 1f;
		float end;

		void Start () => end = Time.time + duration;

		public bool IsAlive () => Time.time < end;
	}
}

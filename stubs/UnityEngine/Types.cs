// Stand-in for the Unity engine's value types and static services: vectors, Color, Rect, Mathf, Random,
// Time, Screen, Input (set by host/ each frame), Debug, WaitForSeconds and the script attributes.
using System;

namespace UnityEngine
{
	public record struct Vector2 (float x, float y)
	{
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0f);

		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	}

	public record struct Color (float r, float g, float b, float a);

	public record struct Rect (float x, float y, float width, float height);

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static void InitState (int seed) => random = new System.Random (seed);

		// 整数は max を含まない
		public static int Range (int min, int max) => random.Next (min, max);

		public static float Range (float min, float max) => min + (float) random.NextDouble () * (max - min);
	}

	public static class Time
	{
		public static float timeScale = 1f, time, deltaTime, unscaledTime;
	}

	public static class Screen
	{
		public static int width = 1136, height = 640;
	}

	public enum KeyCode { None, Escape, Home, Menu }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static KeyCode key;

		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;

		public static bool GetMouseButton (int button) => button == 0 && mouseHeld;

		public static bool GetMouseButtonUp (int button) => button == 0 && mouseUp;

		public static bool GetKey (KeyCode k) => k != KeyCode.None && k == key;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);

		public static void LogError (object message) => Console.WriteLine ("error: " + message);
	}

	public record WaitForSeconds (float seconds);

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}

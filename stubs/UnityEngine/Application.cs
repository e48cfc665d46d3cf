// Stand-in for the Unity engine's Application and PlayerPrefs: scene loads, quit, URLs and screenshots are printed;
// PlayerPrefs live in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer }

	public enum SystemLanguage { English, Korean }

	public static class Application
	{
		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		public static SystemLanguage systemLanguage {
			get { return (Environment.GetEnvironmentVariable ("LANG") ?? "").StartsWith ("ko") ? SystemLanguage.Korean : SystemLanguage.English; }
		}

		// エンジンと同じく、なければ作る
		public static string persistentDataPath {
			get { return Directory.CreateDirectory (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "BattingGame")).FullName; }
		}

		// フレームの終わりに読み込む
		public static void LoadLevel (string name) => Engine.sceneToLoad = name;

		public static void Quit ()
		{
			Console.WriteLine ("quit");
			PlayerPrefs.Save ();
			Engine.quit = true;
		}

		public static void OpenURL (string url) => Console.WriteLine ("open URL " + url);

		// フレームの終わりに書く
		public static void CaptureScreenshot (string filename) => Engine.screenshot = Path.Combine (persistentDataPath, filename);
	}

	// 一行に key=value
	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs;

		static string FilePath {
			get { return Path.Combine (Application.persistentDataPath, "prefs.txt"); }
		}

		static Dictionary<string, int> Prefs {
			get { return prefs ??= File.Exists (FilePath) ? File.ReadAllLines (FilePath).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> (); }
		}

		public static int GetInt (string key, int defaultValue = 0) => Prefs.TryGetValue (key, out var v) ? v : defaultValue;

		public static void SetInt (string key, int value) => Prefs [key] = value;

		public static void Save ()
		{
			File.WriteAllLines (FilePath, Prefs.Select (p => p.Key + "=" + p.Value));
		}

		internal static void Reload () => prefs = null;
	}
}

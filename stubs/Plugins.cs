// Stand-ins for the remaining plug-ins: NGUI's UILabel (holds its text and color), the EMTransition screen
// transition and the SocialConnector share sheet (each prints a line when used).
using System;
using System.IO;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = new Color (1f, 1f, 1f, 1f);
}

public class EMTransition : MonoBehaviour
{
	public void Play () => Console.WriteLine ("transition");
}

public static class SocialConnector
{
	public static void Share (string text, string url, string textureUrl) => Console.WriteLine ("share: " + text + " " + url + " " + (File.Exists (textureUrl) ? textureUrl : "no image"));
}

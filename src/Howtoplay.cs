/*
 * Places the how-to-play window under the Canvas and picks the background by system language:
 * index 1 for Korean, index 0 otherwise. Closing makes the "best" label opaque white and destroys
 * the window.
 */
using UnityEngine;

public class Howtoplay : MonoBehaviour
{


		public UnityEngine.UI.Image howtobg;
		public Sprite[] bgSprite;
		void Awake ()
		{
				name = "HowToPlayWindow";
				transform.SetParent (GameObject.Find ("Canvas").transform);
				transform.localScale = new Vector2 (1f, 1f);
				if (Application.systemLanguage == SystemLanguage.Korean) {
						howtobg.sprite = bgSprite [1];
				} else {
						howtobg.sprite = bgSprite [0];
				}
		}

		public void CloseWindow ()
		{
				GameObject.Find ("best").GetComponent <UILabel> ().color = new Color (1f, 1f, 1f, 1f);
				Destroy (gameObject);
		}
		
}

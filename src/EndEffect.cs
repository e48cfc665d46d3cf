using UnityEngine;

public class EndEffect : MonoBehaviour
{


		// Use this for initialization
		void Start ()
		{
				// Shows the game-over window 0.5 seconds after the end effect appears.
				Invoke ("ViewGameOver" , 0.5f);
	
		}

		/// <summary>
		/// Plays the whistle sound; the end effect's animation calls it.
		/// </summary>
		public void PlayWhisle ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.HUE, 0.7f);
		}

		private void ViewGameOver ()
		{
				GameObject.Find ("GameController").SendMessage ("ViewGameOver");
		}
}

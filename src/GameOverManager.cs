/*
 * Sets up the game-over window under the Canvas, saves the best score through UIManager and hides
 * the pause button by making it transparent. It then handles the window's buttons. Retry requests
 * an interstitial and reloads the game scene, and title loads the title scene. Ranking submits the
 * best homerun count once and opens the ranking. Share captures a screenshot and passes it with a
 * text once the file exists.
 */
using UnityEngine;
using System.Collections;

public class GameOverManager : MonoBehaviour
{

		private const string TWTSTRING = "// HomerunCenter // My Best : ";
		private const string TWTSTRING2 = " #HomerunCenter ";
		private const string TWTURL = "https://play.google.com/store/apps/details?id=com.example.homeruncenter";
		private const string TWTURL_ios = "https://itunes.apple.com/app/homeruncenter/id000000000";

		private GameController game;

		private const string SAVE_DATA_NAME = "homeruncenter";

		void Awake ()
		{

				game = GameObject.Find ("GameController").GetComponent <GameController> ();
				name = "GameOverWindow";
				transform.SetParent (GameObject.Find ("Canvas").transform);
				transform.localScale = new Vector2 (1f, 1f);
		
				GameObject.Find ("Canvas").GetComponent <UIManager> ().SaveBest ();
		
				GameObject.Find ("btnPause").GetComponent <UnityEngine.UI.Image> ().color = new Color (1f, 1f, 1f, 0f);
		}

		public void SelectRetry ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
	
				// If no object named AdmobObject exists, the ad request is skipped and the retry
				// goes ahead anyway.
				if (GameObject.Find ("AdmobObject"))
						GameObject.Find ("AdmobObject").SendMessage ("ShowInterstatial");

			
				Application.LoadLevel ("Game");
	
		}

		public void SelectTitle ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
				Application.LoadLevel ("Title");
		}

		public void SelectRanking ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);

				// The firstRanking flag in PlayerPrefs limits submission to the first press made
				// while the SDK is ready. Later presses only open the ranking.
				if (Kayac.Lobi.SDK.LobiCoreBridge.IsReady () && PlayerPrefs.GetInt ("firstRanking", 0) == 0) {
						PlayerPrefs.SetInt ("firstRanking", 1);

						Kayac.Lobi.SDK.LobiRankingAPIBridge.SendRanking ("Canvas", "SendRankingCallback", 
		                                                "homeruncenter_homerun", game.best_homerun);
				}
				Kayac.Lobi.SDK.LobiRankingBridge.PresentRanking ();
		}

		public void SelectShare ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
				// The capture is written under persistentDataPath at the end of the frame; the old
				// one is removed first, and the share waits for the new file.
				string imgPath = Application.persistentDataPath + "/image.png";
				// Removing the old capture first stops a leftover image from satisfying the
				// existence check in Share before the new one is written.
				System.IO.File.Delete (imgPath);
				Application.CaptureScreenshot ("image.png");
					

				// The text uses the value stored under SAVE_DATA_NAME, not the current game's
				// homerun count.
				string dialogText = TWTSTRING + PlayerPrefs.GetInt (SAVE_DATA_NAME, 0) + TWTSTRING2;

				StartCoroutine (Share (dialogText, TWTURL, imgPath));

		}

		IEnumerator Share (string dialogText, string openUrl, string imgPath)
		{
				// Polls once per frame until the capture file appears.
				while (!System.IO.File.Exists (imgPath))
						yield return null;
				SocialConnector.Share (dialogText, openUrl, imgPath);
		}
	

	
}

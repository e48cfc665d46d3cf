/*
 * Runs the title screen. Awake reads the saved best home-run count, and Start shows it, loads a
 * bottom banner ad and, on the first launch only, hides the best label and opens the how-to-play
 * window. The button handlers play the button sound before acting. Play starts a coroutine that
 * runs the transition and then loads the "Game" scene. The ranking button submits the best score
 * once and then opens the ranking screen.
 */
using UnityEngine;
using System.Collections;
using Kayac.Lobi.SDK;
using GoogleMobileAds.Api;

public class TitleManager : MonoBehaviour
{

		/// <summary>
		/// The same ranking key is read and written by UIManager.
		/// </summary>
		private const string SAVE_DATA_NAME = "homeruncenter";//ランキング保存
		private const string SAVE_DATA_TUTO = "homeruncenter_tuto";//チュートリアル完了チェック

		private const string URL_ANDROID = "https://store.example/search?q=sample-developer&c=apps";
		private const string URL_IOS = "https://apps.example/jp/artist/sample-developer/id000000000";

		private const string BANNAR_ANDROID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
		private const string BANNAR_IOS = "YOUR_IOS_BANNER_AD_UNIT_ID";

		public EMTransition trans;
		/// <summary>
		/// This delay lets the transition play before the scene changes.
		/// </summary>
		private static float MOVE_TIME = 0.5f;
		public int best_homerun;
		public UILabel best;
		InterstitialAd interstitial;
		public GameObject howtoplayWindow;

		
		// Use this for initialization
		void Awake ()
		{



				best_homerun = PlayerPrefs.GetInt (SAVE_DATA_NAME, 0);
		}

		void Start ()
		{
				//ベスト表示
				best.text = best_homerun.ToString ();

		
				//admobバナー広告
				BannerView bannerView = new BannerView (BANNAR_ANDROID, AdSize.Banner, AdPosition.Bottom);
				AdRequest request = new AdRequest.Builder ()
						.Build ();
				bannerView.LoadAd (request);


				if(LobiCoreBridge.IsReady())
				{

				}else
				{
						// The ranking screen is presented only when IsReady returns false.
						LobiRankingBridge.PresentRanking ();
				}

				if(PlayerPrefs.GetInt(SAVE_DATA_TUTO,0)==0)
				{
						//スタートと同時にベストを見せない、同時にハウツートゥープレイを表示
						GameObject.Find("best").GetComponent<UILabel>().color = new Color(1,1,1,0);
						Instantiate(howtoplayWindow);
						// The flag is set right after the window is shown, so the tutorial appears
						// automatically only once.
						PlayerPrefs.SetInt(SAVE_DATA_TUTO,1);
				}

		}

		

		public void SelectPlay ()
		{
				// The coroutine is started by its string name, so renaming GoToGame would break
				// this call.
				StartCoroutine ("GoToGame");		
		}


		//操作説明;
		public void SelectHowtoPlay ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON,0.7f);

				//ベストをだすと見にくくなるので操作説明を開いたタイミングでtextを消す
				GameObject.Find("best").GetComponent<UILabel>().color = new Color(1,1,1,0);

				Instantiate(howtoplayWindow);
		}

		//ランキング;
		public void SelectRanking ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON,0.7f);

				//lobiの処理、LobiAPiBrigeで送信したスコアはランキング画面を呼ぶと通知オブジェクトにが送られるのでそれを次に受け取る情報で使う。バイリンガルなのでコード見づらい・・・
				
				if (LobiCoreBridge.IsReady () && PlayerPrefs.GetInt ("firstRanking", 0) == 0) {
						// This flag is shared with UIManager.SaveBest, which sets it after sending
						// a new best; once it is set, this submit is skipped.
						PlayerPrefs.SetInt ("firstRanking", 1);
						// Names the object "Canvas" and the method SendRankingCallback as where
						// the send result should be delivered.
						LobiRankingAPIBridge.SendRanking ("Canvas", "SendRankingCallback", "homeruncenter_homerun", best_homerun);
				}

				LobiRankingBridge.PresentRanking ();

		}

		//通知オブジェクトで受け取った内容をコンソールで表示
		private void SendRankingCallback (string message)
		{
			UnityEngine.Debug.Log (message);
		}


		public void SelectOtherApp ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON,0.7f);
				// Opens the Android URL constant on every platform.
				Application.OpenURL (URL_ANDROID);
		}

		IEnumerator GoToGame ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
				trans.Play ();
				yield return new WaitForSeconds (MOVE_TIME);
				Application.LoadLevel ("Game");
		}

		void Update ()
		{
				if (Application.platform == RuntimePlatform.Android) {
						// GetKey is true on every frame a key is held, so the message repeats for
						// as long as it is held.
						if (Input.GetKey (KeyCode.Menu) || Input.GetKey (KeyCode.Escape) || Input.GetKey (KeyCode.Home)) {
		
								if (GameObject.Find ("AdmobObject")) {
										GameObject.Find ("AdmobObject").SendMessage ("ShowInterstatialExit");

								} 

						}
				}
		}
		
		
		

}

/*
 * Drives the in-game score display. Start fetches the GameController, reloads the saved best into
 * it and fills every label. The Add methods only increment counters, and Update copies them to the
 * labels each frame. SaveBest persists a new record and submits it to the ranking when the ranking
 * bridge is ready.
 */
using UnityEngine;
using Kayac.Lobi.SDK;

public class UIManager : MonoBehaviour
{

		private const string SAVE_DATA_NAME = "homeruncenter";
		public GameObject starParticle;
		public GameObject pauseWindow;
		public UILabel txtHomerun;
		public UILabel txtHit;
		public UILabel txtFoul;
		public UILabel txtMiss;
		public UILabel txtBest;

		GameController game;

		
		// Use this for initialization
		void Start ()
		{
				game = GameObject.Find ("GameController").GetComponent<GameController> ();
				// Overwrites GameController's best with the saved value, so the comparisons below
				// use the stored record.
				game.best_homerun = PlayerPrefs.GetInt (SAVE_DATA_NAME, 0);



				//各データを表示

				txtHomerun.text = game.homerun.ToString ();
				txtHit.text = game.hit.ToString ();
				txtFoul.text = game.foul.ToString ();
				txtMiss.text = game.miss.ToString ();
				txtBest.text = game.best_homerun.ToString ();
		}

		//ゲームオーバーでHRをベストスコアかどうか判定して保存
		public void SaveBest ()
		{
				// A new record needs a strictly greater count; a tie is not saved.
				if (game.best_homerun < game.homerun)
				{
						game.best_homerun = game.homerun;
						PlayerPrefs.SetInt (SAVE_DATA_NAME, game.best_homerun);
					if(LobiCoreBridge.IsReady()){
					//ログインイベントでランキングを初めて取得,通知されるのでそれを受け取り表示	
					PlayerPrefs.SetInt ("firstRanking", 1);
					// Also sets firstRanking, so the title screen's one-time submit is skipped.
					LobiRankingAPIBridge.SendRanking ("Canvas", "SendRankingCallback", "homeruncenter_homerun", game.best_homerun);
					}
						

				}

		}

		//홈런
		public void AddHomerun ()
		{
				game.homerun++;

				// Best is updated only by SaveBest, so every home run past the old record spawns
				// particles; with a best of 3, runs 4 and 5 both do.
				if (game.best_homerun < game.homerun)
				{
						txtBest.text = game.homerun.ToString ();

						//ベスト更新でパーティクルを出す
						Instantiate (starParticle);
				}
		}

		//ヒット
		public void AddHit ()
		{
				game.hit++;
		}

		//ファウル
		public void AddFoul ()
		{
				game.foul++;
		}

		//ポーズ
		public void SelectPause ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON,0.7f);
				//ポーズ
				Time.timeScale = 0;
				//ボタンを非表示に
				GameObject.Find ("btnPause").GetComponent<UnityEngine.UI.Image> ().color = new Color (1, 1, 1, 0);
				Instantiate (pauseWindow);
				if (GameObject.Find ("AdmobObject")) {
						GameObject.Find ("AdmobObject").SendMessage ("ShowInterstatial");
				} 
		}

		//通知オブジェクトで受け取った内容をコンソールで表示
		private void SendRankingCallback (string message)
		{
			UnityEngine.Debug.Log (message);
		}

		void Update(){

				// The best label is not refreshed here; only AddHomerun changes it.
				txtHomerun.text = game.homerun.ToString ();
				txtHit.text = game.hit.ToString ();
				txtFoul.text = game.foul.ToString ();
				txtMiss.text = game.miss.ToString ();
		}
}

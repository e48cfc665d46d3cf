/*
 * Runs the match flow. Start creates a SoundManager only if none exists and hides both UI roots. A
 * coroutine waits 1 second, shows the play-ball graphic for 2 seconds, then reveals the UI and
 * throws the first ball. Each ball's removal calls ActionThrowBall, which throws the next one
 * until misses reach BALL_MISS. BallManager reads homerun to pick pitch speed and increments miss.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
		// ボール投げるに間隔
		private const float BALL_TIMING = 2.0f;

		public GameObject endEffect;
		public GameObject ball;
		private float timer = 0;


		public GameObject ngui;
		public GameObject ugui;
		public GameObject playballGraphic;

		public int homerun = 0;
		public int hit = 0;
		public int foul = 0;
		public int best_homerun = 0;

		public GameObject gameOver;
		public GameObject soundManager;

		public int BALL_MISS = 3;

		public int miss = 0;


		// Use this for initialization
		void Start ()
		{
				if (!GameObject.Find ("SoundManager"))
						Instantiate (soundManager);


				ngui.SetActive (false);

				ugui.SetActive (false);
				StartCoroutine ("PlayBall");
		}

		IEnumerator PlayBall ()
		{

				yield return new WaitForSeconds (1f);
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.PLAYBALL, 0.7f);
				GameObject graphicObj = Instantiate (playballGraphic)as GameObject;
				yield return new WaitForSeconds (2.0f);
				Destroy (graphicObj);
				ngui.SetActive (true);

				ugui.SetActive (true);
				ThrowBall ();
		}


		// Update is called once per frame
		void Update ()
		{

		}

		/// <summary>
		/// ボール投げる
		/// </summary>
		public void ThrowBall ()
		{

				Instantiate (ball);
		}

		public void ActionThrowBall ()
		{
				// The test is >=, so with BALL_MISS at 3 the third miss brings up the end effect
				// instead of another ball.
				if (miss >= BALL_MISS)
						Instantiate (endEffect);
				else
						ThrowBall ();
	
		}


		/// <summary>
		/// ゲームオーバー画面表示
		/// </summary>
		public void ViewGameOver ()
		{
				Instantiate (gameOver);
		}
}

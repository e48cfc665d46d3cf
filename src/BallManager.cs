/*
 * Drives one pitched ball from spawn to removal. Start picks a random pitch type, a speed band
 * based on the game's homerun count and a starting row. It then spawns a goal object named
 * "ballGoal", tweens the ball toward it, and places an arrow at the starting row. Trigger events
 * bend UP and DOWN pitches at the control bar, judge a bat contact by the ball's x position, or
 * count a strike. Every outcome ends in DestroyBall, which asks GameController for the next pitch.
 */
using UnityEngine;
using System.Collections;

public class BallManager : MonoBehaviour
{
		// ボールの座標
		private const float BALL_POSI_X = 1.4f;
		/// <summary>
		/// Heights are indexed by heightNo. Start draws rows 2 to 4, and curve pitches shift two
		/// rows, so the only rows reached are 1 to 5.
		/// </summary>
		private float[] BALL_POSI_Y = {0.2f, 0.0f, -0.2f, -0.4f, -0.6f , -0.8f, -1.0f};

		// ゴール
		private const float BALL_GOAL_X = -1.5f;

		// ヒットした時の速度
		private float[] STRAIGHT_SPEED = {0.8f, 1.7f};
		/// <summary>
		/// Each pair holds the min and max for Random.Range. The second pair applies once homerun
		/// is above 10, and the third once it is above 30, raising the top straight-pitch speed
		/// from 1.7 to 2.5.
		/// </summary>
		private float[] STRAIGHT_SPEED2 = {0.7f, 2.0f};
		private float[] STRAIGHT_SPEED3 = {0.7f, 2.5f};

		/// <summary>
		/// Curve pitches use the same three tiers with lower top speeds: 1.4, 1.7 and 2.2.
		/// </summary>
		private float[] CHANGE_BALL_SPEED = {0.8f, 1.4f};
		private float[] CHANGE_BALL_SPEED2 = {0.7f, 1.7f};
		private float[] CHANGE_BALL_SPEED3 = {0.7f, 2.2f};

		public GameObject homerunEffect,yajirusi,goal;

		public enum BALL_POSI_TYPE{
	
				TOP = 0,
				MIDDLE,
				DOWN
		}

		public class BallData
		{
				public enum BALL_TYPE
				{
						NORMAL = 0,
						UP,
						DOWN,

						/// <summary>
						/// COUNT is not a pitch type. It is the exclusive upper bound of the random
						/// draw in Start, so a type added before it joins the draw.
						/// </summary>
						COUNT
				}
		
				public float speed;
				public BALL_TYPE ballType;
				public int heightNo;
				public float height;
		}

		// 飛ばすボールの情報
		private BallData ballDatas;

		// ヒットしたあとの情報
		private BallData ball;

		private UIManager ui;
		private GameController game;

		// ホームラン判定
		private float[] POSI_HOMERUN = {1.7f,1.4f};

		// ヒットの判定
		private float[] POSI_HIT = {1.7f, 0.1f};

		// ファールの判定
		private float[] POSI_FOUL = {-1.14f, 0.6f};

		// ホームランの範囲
		private float[] POSI_X_HOMERUN = {-0.15f, -0.08f};

		// ヒットの範囲
		private float[] POSI_X_HIT = {-0.24f, -0.15f};

		// ヤジルシ
		private float[] ARROW_POSI_Y = {-0.2f, -0.4f, -0.6f};

		// Use this for initialization
		void Start ()
		{
				game = GameObject.Find ("GameController").GetComponent <GameController> ();
				ui = GameObject.Find ("Canvas").GetComponent <UIManager> ();


				ball = new BallData ();

				// The int overload excludes the max, so num is 0, 1 or 2.
				int num = Random.Range (0, (int)BallData.BALL_TYPE.COUNT);

				switch (num) {
				case (int)BallData.BALL_TYPE.NORMAL :

						ball.ballType = BallData.BALL_TYPE.NORMAL;
						break;

				case (int)BallData.BALL_TYPE.UP :

						ball.ballType = BallData.BALL_TYPE.UP;
						break;

				case (int)BallData.BALL_TYPE.DOWN :

						ball.ballType = BallData.BALL_TYPE.DOWN;
						break;
				}

				if (ball.ballType == BallData.BALL_TYPE.NORMAL) {

						// The comparisons are strict: 10 homeruns still uses the first tier, and
						// 11 moves to the second.
						if (game.homerun > 30)
								ball.speed = Random.Range (STRAIGHT_SPEED3 [0], STRAIGHT_SPEED3 [1]);
						else if (game.homerun > 10)
								ball.speed = Random.Range (STRAIGHT_SPEED2 [0], STRAIGHT_SPEED2 [1]);
						else
								ball.speed = Random.Range (STRAIGHT_SPEED [0], STRAIGHT_SPEED [1]);
				} else {

						if (game.homerun > 30)
								ball.speed = Random.Range (CHANGE_BALL_SPEED3 [0], CHANGE_BALL_SPEED3 [1]);
						else if (game.homerun > 10)
								ball.speed = Random.Range (CHANGE_BALL_SPEED2 [0], CHANGE_BALL_SPEED2 [1]);
						else
								ball.speed = Random.Range (CHANGE_BALL_SPEED [0], CHANGE_BALL_SPEED [1]);

				}

		
		
				// Gives rows 2, 3 or 4, which are y = -0.2, -0.4 or -0.6.
				ball.heightNo = Random.Range (2, 5);

				GameObject goalObj = null;
				Hashtable parametor = new Hashtable ();
		
				switch (ball.ballType) {
				case BallData.BALL_TYPE.NORMAL:
			
						ball.height = BALL_POSI_Y [ball.heightNo];
						transform.localPosition = new Vector2 (BALL_POSI_X, ball.height);
			
						// DestroyBall and OnTriggerEnter2D look this object up by the name
						// "ballGoal", so the name must match those lookups.
						goalObj = Instantiate (goal)as GameObject;
						goalObj.name = "ballGoal";

						goalObj.transform.localPosition = new Vector2 (BALL_GOAL_X, ball.height);
			
						// iTween's "speed" moves at a constant rate rather than over a fixed time.
						// The ball travels level from x 1.4 to x -1.5.
						parametor.Add ("speed", ball.speed);
						parametor.Add ("x", goalObj.transform.localPosition.x);
						parametor.Add ("y", goalObj.transform.localPosition.y);
						parametor.Add ("easetype", iTween.EaseType.easeOutSine);
						parametor.Add ("islocal", true);
			
						iTween.MoveTo (gameObject, parametor);
			
						break;
			
				case BallData.BALL_TYPE.UP:
			
						// An UP pitch rises two rows at the bar, so it starts at row 3 or 4.
						// Example: it starts at row 3 (-0.4) and finishes at row 1 (0.0).
						if (ball.heightNo == 2)
								ball.heightNo = 3;
				
						ball.height = BALL_POSI_Y [ball.heightNo];
						transform.localPosition = new Vector2 (BALL_POSI_X, ball.height);
			
						goalObj = Instantiate (goal)as GameObject;
						goalObj.name = "ballGoal";

						goalObj.transform.localPosition = new Vector2 (BALL_GOAL_X, ball.height);
			
						parametor.Add ("speed", ball.speed);
						parametor.Add ("x", goalObj.transform.localPosition.x);
						parametor.Add ("y", goalObj.transform.localPosition.y);
						parametor.Add ("easetype", iTween.EaseType.easeOutSine);
						parametor.Add ("islocal", true);
			
						iTween.MoveTo (gameObject, parametor);
			
						break;
			
				case BallData.BALL_TYPE.DOWN:
			
						// A DOWN pitch drops two rows at the bar, so it starts at row 2 or 3.
						// Example: it starts at row 2 (-0.2) and finishes at row 4 (-0.6).
						if (ball.heightNo == 4)
								ball.heightNo = 3;
				
						ball.height = BALL_POSI_Y [ball.heightNo];
						transform.localPosition = new Vector2 (BALL_POSI_X, ball.height); 
			
						goalObj = Instantiate (goal)as GameObject;
						goalObj.name = "ballGoal";

						goalObj.transform.localPosition = new Vector2 (BALL_GOAL_X, ball.height); 
			
						parametor.Add ("speed", ball.speed);
						parametor.Add ("x", goalObj.transform.localPosition.x);
						parametor.Add ("y", goalObj.transform.localPosition.y);
						parametor.Add ("easetype", iTween.EaseType.easeOutSine);
						parametor.Add ("islocal", true);
			
						iTween.MoveTo (gameObject, parametor);
			
						break;
				}

				GameObject yajirusiObj = Instantiate (yajirusi) as GameObject;
				// heightNo - 2 maps rows 2 to 4 onto the three arrow heights, which equal those
				// rows' y values. The arrow therefore marks the adjusted starting row.
				yajirusiObj.transform.localPosition = new Vector2 (0.96111f, ARROW_POSI_Y [ball.heightNo - 2]);
		}

		// Update is called once per frame
		void Update ()
		{
		}



		void OnTriggerEnter2D (Collider2D col)
		{
				// At the control bar, a curve pitch breaks: the goal is moved to the new row, and
				// a fresh MoveTo from the ball's current position retargets it. NORMAL pitches
				// pass through unchanged.
				if (col.name == "ballControllBar") {

						// ボールの種類に応じて衝突位置を変更
						if (ball.ballType == BallData.BALL_TYPE.UP) {

								GameObject goalObj = GameObject.Find ("ballGoal");
								goalObj.transform.localPosition = new Vector2 (goalObj.transform.localPosition.x
										, BALL_POSI_Y [ball.heightNo - 2]);

								Hashtable parametor = new Hashtable ();
				
								parametor.Add ("speed", ball.speed);
								parametor.Add ("x", goalObj.transform.localPosition.x);
								parametor.Add ("y", goalObj.transform.localPosition.y);
								parametor.Add ("easetype", iTween.EaseType.easeOutSine);
								parametor.Add ("islocal", true);
				
								iTween.MoveTo (gameObject, parametor);
						}

						// ボールの種類に応じて衝突位置を変更
						if (ball.ballType == BallData.BALL_TYPE.DOWN) {
				
								GameObject goalObj = GameObject.Find ("ballGoal");
								goalObj.transform.localPosition = new Vector2 (goalObj.transform.localPosition.x
										, BALL_POSI_Y [ball.heightNo + 2]);
				
				
								Hashtable parametor = new Hashtable ();
				
								parametor.Add ("speed", ball.speed);
								parametor.Add ("x", goalObj.transform.localPosition.x);
								parametor.Add ("y", goalObj.transform.localPosition.y);
								parametor.Add ("easetype", iTween.EaseType.easeOutSine);
								parametor.Add ("islocal", true);
				
								iTween.MoveTo (gameObject, parametor);
						}
				}


				if (col.name == "ColliderUp" || col.name == "ColliderMiddle" || col.name == "ColliderDown") {

						// Any of the three bat colliders starts the judgment. Which one was
						// touched doesn't matter; only the ball's x at that moment decides the
						// result.
						StartCoroutine ("HitBatAction");
				}
		
				// ミスした時の判定
				if (col.name == "Strike") {
			
						// ActionThrowBall, reached through DestroyBall, compares this count with
						// BALL_MISS to decide whether the game ends.
						game.miss++;
						SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.MIT, 0.7f);
						DestroyBall ();
				}
		}

		private void HitBatAction ()
		{
				// A homerun needs x from -0.15 to -0.08 inclusive. A hit needs x above -0.24 and
				// up to -0.15. Anything else is a foul. Example: x = -0.1 is a homerun, x = -0.2
				// is a hit, and x = -0.05 is a foul. Exactly -0.15 counts as a homerun because
				// that test comes first.
				float posi = transform.localPosition.x;

				// ホームラン
				if (posi >= POSI_X_HOMERUN [0] && posi <= POSI_X_HOMERUN [1])
						Action_Homerun ();
		
				// ヒット			
				else if (posi > POSI_X_HIT [0] && posi <= POSI_X_HIT [1])
						Action_Hit ();
				else
						Action_Foul ();

		}


		public void Action_Homerun ()
		{
				Instantiate (homerunEffect);
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.HIT, 0.7f);
				// Turning the collider off stops further trigger events, such as Strike, during
				// the 1-second flight. The oncomplete callback then calls DestroyBall.
				GetComponent <CircleCollider2D> ().enabled = false;
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.CHEER, 0.7f);

				Hashtable parametor = new Hashtable ();
		
				parametor.Add ("x", POSI_HOMERUN [0]);
				parametor.Add ("y", POSI_HOMERUN [1]);
				parametor.Add ("time", 1f);
				parametor.Add ("oncompletetarget", gameObject);
				parametor.Add ("oncomplete", "DestroyBall");
				parametor.Add ("islocal", true);
				iTween.MoveTo (gameObject, parametor);

				// Updating the score count is left to UIManager.
				ui.AddHomerun ();
		}

		public void Action_Hit ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.HIT, 0.7f);
				GetComponent <CircleCollider2D> ().enabled = false;
				Hashtable parametor = new Hashtable ();
		
				parametor.Add ("x", POSI_HIT [0]);
				parametor.Add ("y", POSI_HIT [1]);
				parametor.Add ("time", 1f);
				parametor.Add ("oncompletetarget", gameObject);
				parametor.Add ("oncomplete", "DestroyBall");
				parametor.Add ("islocal", true);
				iTween.MoveTo (gameObject, parametor);
		
				ui.AddHit ();
		}

		public void Action_Foul ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.FOUL, 0.7f);
				GetComponent <CircleCollider2D> ().enabled = false;
				Hashtable parametor = new Hashtable ();
		
				parametor.Add ("x", POSI_FOUL [0]);
				parametor.Add ("y", POSI_FOUL [1]);
				parametor.Add ("time", 1f);
				parametor.Add ("oncompletetarget", gameObject);
				parametor.Add ("oncomplete", "DestroyBall");
				parametor.Add ("islocal", true);
				iTween.MoveTo (gameObject, parametor);
		
				ui.AddFoul ();
		}

		private void DestroyBall ()
		{
				// First asks for the next pitch, or for the end effect once misses reach the
				// limit. Then it removes the goal marker and this ball.
				game.ActionThrowBall ();
				Destroy (GameObject.Find ("ballGoal"));
				Destroy (gameObject);
		}
}

/*
 * Turns a mouse or touch swipe into a swing trigger on the object tagged CHARA, drawing a line
 * from the start point to the pointer while the button is held. The public Appear methods enable
 * one bat collider for 0.05 seconds, and Swing plays the swing sound.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
		private const int LINE_INDEX = 2;

		public Camera mainCamera;

		private bool swipingFlg;

		private Vector2 swipeStartPosi;

		private LineRenderer line;

		public BoxCollider2D upCollider;
		public BoxCollider2D middleCollider;
		public BoxCollider2D downCollider;

		private BoxCollider2D activeCollider;



		// Use this for initialization
		void Start ()
		{
				line = GetComponent<LineRenderer> ();

				line.enabled = false;
		}



		// Update is called once per frame
		void Update ()
		{

				// Input is ignored while a pause or game-over window is open. Those windows rename
				// their objects to exactly these names.
				if (GameObject.Find ("PauseWindow") || GameObject.Find ("GameOverWindow"))
						return;

				// スワイプしてない状態から、タッチ開始

				if (Input.GetMouseButtonDown (0)) {
						swipingFlg = true;
						swipeStartPosi = mainCamera.ScreenToWorldPoint (Input.mousePosition);


				}

				// スワイプ中、タッチ持続
				if (Input.GetMouseButton (0)) {
						line.enabled = true;
						// Two vertices are enough for a straight line from the swipe start to the
						// current pointer.
						line.SetVertexCount (2);
						line.SetPosition (0, swipeStartPosi);
						line.SetPosition (1, mainCamera.ScreenToWorldPoint (Input.mousePosition));
				}

				// スワイプ中、タッチ終了
				if (Input.GetMouseButtonUp (0)) {
		
						swipingFlg = false;


						line.enabled = false;

						Vector2  swipeEndPosi = mainCamera.ScreenToWorldPoint (Input.mousePosition);
						// X軸/Y軸が、大きい方の速さだけみればOK


						Vector2 swipePosDistance = swipeEndPosi - swipeStartPosi;

						

						// The larger axis decides. Horizontal to the right gives MiddleSwing, and
						// horizontal to the left gives nothing. Vertical up gives TopSwing, and
						// anything else gives DownSwing. Example: (0.5, 0.2) gives MiddleSwing,
						// while a tap of (0, 0) ties, falls to the else branch and gives
						// DownSwing.
						if (Mathf.Abs (swipePosDistance.x) > Mathf.Abs (swipePosDistance.y)) {
				
								if (swipePosDistance.x > 0){

										
										GameObject.FindGameObjectWithTag ("CHARA").GetComponent <Animator> ().SetTrigger ("MiddleSwing");
										
								}
						} else {
				
								if (swipePosDistance.y > 0){

										GameObject.FindGameObjectWithTag ("CHARA").GetComponent <Animator> ().SetTrigger ("TopSwing");
										
								} else{

										GameObject.FindGameObjectWithTag ("CHARA").GetComponent <Animator> ().SetTrigger ("DownSwing");
										
								}
						}
				}
		
		}

		public void Swing ()
		{

				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SWING, 0.7f);

		}

		/// <summary>
		/// The bat collider stays on for only 0.05 seconds; a swing started within that time is
		/// put out with the earlier one.
		/// </summary>
		public void AppearUpCollider ()
		{	
				activeCollider = upCollider;
				activeCollider.enabled = true;
				Invoke ("DisappearCollider" , 0.05f);
		}

		public void AppearMiddleCollider ()
		{	
				activeCollider = middleCollider;
				activeCollider.enabled = true;
				Invoke ("DisappearCollider" , 0.05f);
		}

		public void AppearDownCollider ()
		{
				activeCollider = downCollider;
			
				activeCollider.enabled = true;
				Invoke ("DisappearCollider" , 0.05f);
		}

		private void DisappearCollider ()
		{
				// All three colliders are cleared, not just activeCollider, so none stays enabled
				// after any earlier swing.
				upCollider.enabled = middleCollider.enabled = downCollider.enabled = false;
		}
}

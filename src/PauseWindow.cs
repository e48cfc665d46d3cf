/*
 * Places the pause window under the Canvas. Each button sets Time.timeScale back to 1 first; the
 * time scale is global and survives scene loads, so without this the next scene would start
 * frozen. Resume also makes the pause button opaque again and destroys the window.
 */
using UnityEngine;

public class PauseWindow : MonoBehaviour
{

		void Awake ()
		{
				name = "PauseWindow";
				transform.SetParent (GameObject.Find ("Canvas").transform);
				transform.localScale = new Vector2 (1f, 1f);
		}

		/// <summary>
		/// ゲームを再開
		/// </summary>
		public void SelectResume ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);

				Time.timeScale = 1f;

		
				GameObject.Find ("btnPause").GetComponent <UnityEngine.UI.Image> ().color = new Color (1f, 1f, 1f, 1f);
				Destroy (gameObject);
		}


		public void SelectRetry ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
				Time.timeScale = 1f;
				Application.LoadLevel ("Game");
		}

		public void SelectTitle ()
		{
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON, 0.7f);
				Time.timeScale = 1f;
				Application.LoadLevel ("Title");
		}
	

		// Update is called once per frame
		void Update ()
		{
	
		}
}

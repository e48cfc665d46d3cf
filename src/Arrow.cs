/*
 * Blinks the sprite in twice: an iTween value tween drives its alpha from 0 to 1 over 0.3 seconds,
 * and the completion callback restarts the tween once before destroying the object.
 */
using UnityEngine;
using System.Collections;

public class Arrow : MonoBehaviour
{
		private int times = 0;

		// Use this for initialization
		void Start ()
		{
				AnimationArrow ();
		}

		private void AnimationArrow ()
		{
				Hashtable value = new Hashtable ();
				value.Add ("time", 0.3);
				value.Add ("from", 0.0f);
				value.Add ("to" , 1.0f);
				value.Add ("onupdate", "ChangeArrowAlpha");
				value.Add ("oncompletetarget", gameObject);
				value.Add ("oncomplete", "EndAnimationArrow");
				iTween.ValueTo (gameObject, value);
		}

		private void ChangeArrowAlpha (float value)
		{
				GetComponent<SpriteRenderer>().color = new Color (1f, 1f, 1f, value);
		}

		private void EndAnimationArrow ()
		{
				times++;

				// The first completion restarts the fade and the second ends it, so the arrow
				// lives for about 0.6 seconds.
				if (times == 2)
						Destroy (gameObject);
				else
						AnimationArrow ();
		}
}

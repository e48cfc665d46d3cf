using UnityEngine;

public class Effect : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				// Removes the effect 3 seconds after it appears.
				Destroy (gameObject , 3.0f);
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}

/*
 * Destroys its own object once its particle system has finished emitting.
 */
using UnityEngine;

public class StarParticle : MonoBehaviour {
	
	void Update () {
		if (particleSystem.IsAlive() == false)
			Destroy(this.gameObject);
	}
}

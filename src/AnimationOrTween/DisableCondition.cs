using UnityEngine;

namespace AnimationOrTween {
	/// <summary>
	/// Values follow Direction: -1 for reverse, 1 for forward, 0 for none.
	/// </summary>
	public enum DisableCondition { 
		/// <summary>
		/// Always disable the object after playback finishes.
		/// </summary>
		DisableAfterReverse = -1,
		
		/// <summary>
		/// Never disable the game object automatically.
		/// </summary>
		DoNotDisable = 0,
		
		/// <summary>
		/// Disable the object after playback finishes in the forward direction.
		/// </summary>
		DisableAfterForward = 1,

	}
}

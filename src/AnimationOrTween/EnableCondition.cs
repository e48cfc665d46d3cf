using UnityEngine;

namespace AnimationOrTween {
	/// <summary>
	/// Zero means no automatic enabling; only EnableThenPlay enables the object.
	/// </summary>
	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing - don't automatically enable the game object.
		/// </summary>
		DoNothing = 0,
		
		/// <summary>
		/// Enable the game object prior to playing the tween.
		/// </summary>
		
		EnableThenPlay = 1,
	}

}

/*
 * Holds mute and per-category volume levels, each reset to 1 by Init.
 */
using UnityEngine;

public class SoundVolume {

	public bool Mute = false;
	public float BGM = 1;
	public float Voice = 1;
	public float SE = 1;
	
	public void Init(){
		BGM = 1;
		Voice = 1;
		SE = 1;
		Mute = false;
	}
}

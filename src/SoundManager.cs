/*
 * Keeps one scene-persistent audio manager that plays background music, sound effects and voices
 * through its own AudioSource components. Awake builds one looping BGM source plus pools of 16
 * sources each for effects and voices. The Play methods index the clip arrays by enum value and
 * hand the clip to a free source. Update copies the shared SoundVolume settings onto every source
 * each frame. The on/off flag is stored in PlayerPrefs under "soundActive" and gates all Play
 * calls.
 */
using UnityEngine;

public partial class SoundManager : MonoBehaviour {
	
	//create instans from class
	protected static SoundManager instance;
	
	//BGM
	private AudioSource BGMsource;
	public AudioClip[] BGM;
	
	//SE
	private AudioSource[] SEsources = new AudioSource[16];
	public AudioClip[] SE;
	
	//Voice
	private AudioSource[] VoiceSources = new AudioSource[16];
	public AudioClip[] Voice;
	
	//volume
	public SoundVolume volume = new SoundVolume();
	
	public bool soundEnableFlg;
	
	public enum ENUM_SE{
		HIT,
		SWING,
		HUE,
		BUTTON,
		PLAYBALL,
		MIT,
		FOUL,
		CHEER,
		
	}
	
	public static SoundManager Instance{
		get{
			// Lazy lookup: if no SoundManager exists in the scene, an error is logged and null is
			// returned.
			if(instance == null){
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				
				if(instance == null){
					Debug.LogError("SoundManager Instance Error");
				}
			}
			return instance; 
		}
	}
	
	//Awake
	void Awake(){	
		GameObject[] objs = GameObject.FindGameObjectsWithTag("SoundManager");
		// The count includes this object, so a copy loaded with a later scene destroys itself and
		// the first one survives.
		if(objs.Length > 1){
			Destroy(this.gameObject);
		}else{
			DontDestroyOnLoad(this.gameObject);
		}
		
		// The key defaults to 1, so sound starts enabled on a first run.
		if(PlayerPrefs.GetInt("soundActive",1) == 1)
		{
			soundEnableFlg = true;
		}else{
			soundEnableFlg = false;
		}

		//Set BGM source
		BGMsource = gameObject.AddComponent<AudioSource>();
		BGMsource.loop = true;
		
		//Set SE sources
		for(int i = 0; i < SEsources.Length; i ++){
			SEsources[i] = gameObject.AddComponent<AudioSource>();
		}
		
		//Set Voice sources
		for(int i = 0; i < VoiceSources.Length; i ++){
			VoiceSources[i] = gameObject.AddComponent<AudioSource>();
		}
		
	}
	
	//Update
	void Update(){
		BGMsource.mute = volume.Mute;
		foreach(AudioSource source in SEsources){
			source.mute = volume.Mute;
		}
		foreach(AudioSource source in VoiceSources){
			source.mute = volume.Mute;
		}
		
		// Volumes apply per category, so a new level reaches every playing source of that kind on
		// the next frame.
		BGMsource.volume = volume.BGM;
		foreach(AudioSource source in SEsources){
			source.volume = volume.SE;
		}
		foreach(AudioSource source in VoiceSources){
			source.volume = volume.Voice;
		}
	}

	//PlayBGM
	public void PlayBGM(ENUM_BGM bgmNo, float volumeNum = 0.6f, bool loopFlg = true){
		int num = (int)bgmNo;
		if(soundEnableFlg == false)
		{
			return;
		}
		
		// Out-of-range numbers are ignored silently rather than throwing.
		if(0 > num || BGM.Length <= num){
			return;
		}
		// Requesting the track already loaded does nothing, so it keeps playing without
		// restarting.
		if(BGMsource.clip == BGM[num]){
			return;
		}
		BGMsource.loop = loopFlg;
		volume.BGM = volumeNum;
		BGMsource.Stop();
		BGMsource.clip = BGM[num];
		BGMsource.Play();
	}
	
	//StopBGM
	public void StopBGM(){
		BGMsource.Stop();
		// Clearing the clip lets a later PlayBGM of the same track pass the equality check.
		BGMsource.clip = null;
	}
	
	//PlaySE
	public void PlaySE(ENUM_SE seNo, float volumeNum = 0.7f){
		int num = (int)seNo;
		
		if(soundEnableFlg == false)
		{
			return;
		}
		
		if(0 > num || SE.Length <= num){
			return;
		}
		
		// Uses the first idle source; if all 16 are busy the effect is dropped.
		foreach(AudioSource source in SEsources){
			if(!source.isPlaying){
				source.clip = SE[num];
				// Sets the shared SE volume, so it also changes effects already playing.
				volume.SE = volumeNum;
				source.Play();
				return;
			}
		}
		return;
	}
	
	//StopSE
	public void StopSE(){
		foreach(AudioSource source in SEsources){
			source.Stop();
			source.clip = null;
		}
	}
	
	//PlayVoice
	public void PlayVoice(ENUM_VOICE voiceNo, float volumeNum = 1.0f){
		int num = (int)voiceNo;
		
		if(soundEnableFlg == false)
		{
			return;
		}
		
		if(0 > num || Voice.Length <= num){
			return;
		}
		
		foreach(AudioSource source in VoiceSources){
			if(!source.isPlaying){
				source.clip = Voice[num];
				volume.Voice = volumeNum;
				source.Play();
				return;
			}
		}
		return;
	}
	
	public void StopVoice(){
		foreach(AudioSource source in VoiceSources){
			source.Stop();
			source.clip = null;
		}
	}
	
	/// <summary>
	/// Changes the sound active.
	/// </summary>
	public void ChangeSoundActive()
	{
		if(soundEnableFlg)
		{
			// SEをオフ
			setSoundNonActive();
		}else
		{
			// SEをオン
			setSoundActive();
		}
	}

	/// <summary>
	/// Sets the sound active.
	/// </summary>
	public void setSoundActive()
	{
		soundEnableFlg = true;
		PlayerPrefs.SetInt("soundActive",1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Sets the sound non active.
	/// </summary>
	public void setSoundNonActive()
	{
		//アクティブを外す前に止めないと止まらない
		StopBGM();
		// Only BGM is stopped; effects and voices already playing continue.
		soundEnableFlg = false;
		PlayerPrefs.SetInt("soundActive",0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Determines whether this instance is sound active.
	/// </summary>
	/// <returns><c>true</c> if this instance is sound active; otherwise, <c>false</c>.</returns>
	public bool isSoundActive()
	{
		return soundEnableFlg;
	}
}

public partial class SoundManager {
	
	public enum ENUM_BGM{
		TITLE,
		GAME,
		
	}
	
	public enum ENUM_VOICE{
		PLAYBALL,
		HOMERUN,
		
	}
}

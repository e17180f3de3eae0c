using UnityEngine;

public class MusicPlayer : MonoBehaviour{
	//i heavily modified this to allow playerprefs to save the audio level, so the volume
	//is detected in other scripts by checking now
    public static float musicAudioLevel;
    public static bool musicMute;
    public AudioSource musicSource;
	public AudioClip[] music;
	private AudioClip playingMusic;
	
	public static void SetToSavedVolume(){
		musicAudioLevel = GamePlayerSettings.Audio.GetAudioMusic();
		musicMute = GamePlayerSettings.Audio.GetAudioMute();
	}

	public static void SetVolume(float tempVolume)
	{
		musicAudioLevel=tempVolume;
	}
	
	// Use this for initialization
	void Start () {	//plays random music by select a prefab then loads it as an AudioClip to the music source
		SetToSavedVolume();
		playRandomMusic();
	}

	// Update to check on the music and change it occasionally
	void Update () {
		if(!musicSource.isPlaying){
			playRandomMusic();
		}
		
		if(Input.GetKeyDown(KeyCode.M)) {
			playRandomMusic();
		}
		
		// Volume is applied every frame, so changes to musicAudioLevel or musicMute from elsewhere
		// take effect immediately.
		if(musicMute){
			musicSource.volume = 0;
		} else {
			musicSource.volume = musicAudioLevel;
		}
	}

	//this is called here instead of through GUIManager so we don't end up stuck with no music when
	//GUIManager (stupidly) tries to load a level
	void playRandomMusic(){
		// An empty music array makes music[index] throw.
		int index = Random.Range(0, music.Length);

		// With more than one track, it redraws by recursion until it picks a track that differs
		// from the one just played.
		if(music.Length>1 && playingMusic==music[index]){
			playRandomMusic();
			return;
		}
		AudioClip track = music[index];
		playingMusic = track;
        musicSource.clip = track;
        musicSource.Play();
	}
}

/*
 * Plays indexed clips from soundEffects through one AudioSource, taking volume from the player's
 * audio settings; game sounds and GUI sounds use separate levels, and mute forces zero.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundEffectsPlayer : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip[] soundEffects;

	public void PlaySound(int _index){
		audioSource.clip = soundEffects[_index];
		if(GamePlayerSettings.Audio.GetAudioMute()){
			audioSource.volume = 0;
		}
		else{
			audioSource.volume = GamePlayerSettings.Audio.GetAudioGame();
		}
		audioSource.time = 8.2f;
		audioSource.Play();
	}

	public void PlayGUISound(int _index){
		audioSource.clip = soundEffects[_index];
		if(GamePlayerSettings.Audio.GetAudioMute()){
			audioSource.volume = 0;
		}
		else{
			audioSource.volume = GamePlayerSettings.Audio.GetAudioGUI();
		}
		audioSource.Play();
	}
	
	public void DecreaseToStop(){
		// Fades the volume to 0 over half a second through iTween, keeping pitch at 1.
		iTween.AudioTo(gameObject,0,1,0.5f);
	}

	public void StopSound(){
		audioSource.Stop();
	}
}

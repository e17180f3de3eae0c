/*
 * Keeps player settings between sessions in PlayerPrefs, with PlayerPrefsX used for booleans,
 * grouped into nested graphics, audio and gameplay classes. InitGameplayer seeds defaults on the
 * first run, detected by a missing "PlayedGame" key. Audio setters store per-channel volumes, and
 * only the music setter also updates the live MusicPlayer level.
 */
using UnityEngine;

/// <summary>
/// Intent behind this script is to hold the variables and according functions for
/// saving between sessions, all settings the user can manipulate altering the
/// game play with the support of PlayerPrefs.
/// </summary>
public static class GamePlayerSettings{
	
	/// <summary>
	/// The defaults are written through the setters, so each one gets the same empty-name handling
	/// as a later player edit.
	/// </summary>
	public static void InitGameplayer(){
		if(!PlayerPrefs.HasKey("PlayedGame")){
			//first time this game is started on this machine
			PlayerPrefs.SetInt("PlayedGame", 1);
			
			GamePlayerSettings.Audio.SetAudioMaster(0.5f);
			Screen.SetResolution(1280, 720, false);
			
			GamePlayerSettings.GamePlay.SetShipName("Exitprize");
			GamePlayerSettings.GamePlay.SetHomePlanetName("Home");
			GamePlayerSettings.GamePlay.SetCargoWarning(true);
		}

		// This check sits outside the first-run block, so a missing default mode is filled in on
		// any run.
		if(!PlayerPrefs.HasKey("DefaultGameMode")){
			PlayerPrefs.SetString("DefaultGameMode", "standard");
		}
	}

	#region Graphic Setting Funcions
	public static class Graphics{
		public static bool GetFullScreen(){
			return Screen.fullScreen;
		}

		public static void SetScreenResolution(Resolution resolution, bool fullscreen){
			Screen.SetResolution(resolution.width, resolution.height, fullscreen);
		}
	}
	#endregion

	#region Audio Setting Funcions
	public static class Audio{
		public static void SetAudioMute(bool setTo){
			PlayerPrefsX.SetBool("AudioMute", setTo);
		}

		public static bool GetAudioMute(){
			// Stores false when the key is absent, so the key exists for every later read.
			if(!PlayerPrefs.HasKey("AudioMute")){
				PlayerPrefsX.SetBool("AudioMute", false);
			}

			return PlayerPrefsX.GetBool("AudioMute");
		}
		
	    public static void SetAudioMusic(float setTo){
			// MusicPlayer.Update copies musicAudioLevel to the source each frame, so the new level
			// is heard at once.
			MusicPlayer.musicAudioLevel = setTo;
	        PlayerPrefs.SetFloat("AudioMusic", setTo);
	    }

	    public static float GetAudioMusic(){
	        return PlayerPrefs.GetFloat("AudioMusic");
	    }
		
	    public static void SetAudioGame(float setTo){
	        PlayerPrefs.SetFloat("AudioGame", setTo);
	    }

	    public static float GetAudioGame(){
	        return PlayerPrefs.GetFloat("AudioGame");
	    }

		public static void SetAudioGUI(float setTo){
	        PlayerPrefs.SetFloat("AudioGUI", setTo);
	    }

	    public static float GetAudioGUI(){
	        return PlayerPrefs.GetFloat("AudioGUI");
	    }

		/// <summary>
		/// All three channels get the same value, but MusicPlayer's live level is left as it was.
		/// </summary>
		public static void SetAudioMaster(float setTo){
	        PlayerPrefs.SetFloat("AudioMusic", setTo);
	        PlayerPrefs.SetFloat("AudioGame", setTo);
			PlayerPrefs.SetFloat("AudioGUI", setTo);
	    }

	    public static float GetAudioMaster(){
	        // The GUI channel is ignored: with music 0.3 and game 0.7, this returns 0.7.
	        return Mathf.Max(GetAudioMusic(), GetAudioGame());
	    }

		public static void ResetAudio(){
			// Replaces the live music level with the stored one.
			MusicPlayer.musicAudioLevel = GetAudioMusic();
		}
	}
	#endregion

	#region Gameplay Setting Funcions
	public static class GamePlay{
		public static void SetCargoWarning(bool setTo){
			PlayerPrefsX.SetBool("CargoWarning", setTo);
		}

		public static bool GetCargoWarning(){
			return PlayerPrefsX.GetBool("CargoWarning");
		}

		public static void SetHomePlanetName(string planetName){
			// Null or empty names are saved as "Home", so the label never stays blank.
			if(string.IsNullOrEmpty(planetName))
				planetName = "Home";

			PlayerPrefs.SetString("HomePlanetName", planetName);
		}

		public static string GetHomePlanetName(){
			string homePlanetName = PlayerPrefs.GetString("HomePlanetName");

			// A missing key also comes back empty and falls back to "Home".
			if(string.IsNullOrEmpty(homePlanetName))
				homePlanetName = "Home";

			return homePlanetName;
		}

		public static void SetShipName(string shipName){
			if(string.IsNullOrEmpty(shipName))
				shipName = "Exitprize";

			PlayerPrefs.SetString("ShipName", shipName);
		}

		public static string GetShipName(){
			string shipName = PlayerPrefs.GetString("ShipName");

			if(string.IsNullOrEmpty(shipName))
				shipName = "Exitprize";

			return shipName;
		}

		public static string GetDefaultGameMode(){
			return PlayerPrefs.GetString("DefaultGameMode");
		}
		
		public static void SetDefaultGameMode(string gameMode){
			PlayerPrefs.SetString("DefaultGameMode", gameMode);
		}
	}
	#endregion
}

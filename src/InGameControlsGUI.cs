using UnityEngine;

public class InGameControlsGUI : MonoBehaviour {
	
	public Texture2D menuIcon;
	public Texture2D nextIcon;

	public float buttonPercent; // The percentage of the button width in the width of the screen

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnGUI(){
		// The button size is buttonPercent of the screen dimension, clamped to 60 to 100 pixels.
		int height = getButtonHeight(buttonPercent, 60, 100);
		int width = getButtonWidth(buttonPercent, 60, 100);
		
		//We're making sure we're getting a square buttons
		if(height>width){
			width 	= height;
		} else {
			height	= width;
		}
		GUI.backgroundColor = new Color(0,0,0,0);
		
		// The next button sits one button height above the menu button in the bottom-right corner,
		// and it has no click action.
		if (GUI.Button ( new Rect (Screen.width-width, Screen.height-(height+height), width, height) , nextIcon)) {
		}

		GUI.backgroundColor = new Color(0,0,0,0);

		if (GUI.Button ( new Rect (Screen.width-(width), Screen.height-(height), width, height) , menuIcon)) {
			GlobalVariables.paused = true;
			// A timeScale of 0 freezes time-based updates until something sets it back to 1.
			Time.timeScale = 0; // Time.timeScale = 0 seems to stop the time completely
		}
	}

	private int getButtonHeight(float heightPercent, int min, int max){
		int calculatedHeight	= (int) (Screen.height*(heightPercent/100f));

		if(calculatedHeight < min){
			calculatedHeight	= min;
		} else if(calculatedHeight > max){
			calculatedHeight	= max;
		}		
		
		return calculatedHeight;
	}

	private int getButtonWidth(float widthPercent, int min, int max){
		int calculatedWidth	= (int) (Screen.width*(widthPercent/100f));
		
		if(calculatedWidth < min){
			calculatedWidth	= min;
		} else if(calculatedWidth > max){
			calculatedWidth	= max;
		}
		
		return calculatedWidth;
	}
}

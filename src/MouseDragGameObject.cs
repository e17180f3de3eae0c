using UnityEngine;

/// <summary>
/// This script is used for moving planets object along the vertical axis. It is responsible for either moving the planet
/// or not.
/// </summary>
public class MouseDragGameObject : MonoBehaviour {
	
	public float minY;
	public float maxY;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only the y position follows the mouse. It is clamped to minY..maxY, and x and z stay fixed.
	/// </summary>
	void OnMouseDrag() {
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePos.z = gameObject.transform.position.z;
		mousePos.x = gameObject.transform.position.x ;
		if(mousePos.y >= minY && mousePos.y <=maxY) {
			gameObject.transform.position = mousePos;
		} else if(mousePos.y <= minY) {
			gameObject.transform.position = new Vector3(gameObject.transform.position.x , minY , gameObject.transform.position.z);
		} else if(mousePos.y >= maxY) {
			gameObject.transform.position = new Vector3(gameObject.transform.position.x , maxY , gameObject.transform.position.z);
		}
		
		// The cursor is hidden while dragging and shown again in OnMouseUp.
		Screen.showCursor = false;
		
		//this is a comparison showing where the planet is between min and max on the Y axis as a percentage
		float screenpos = ((gameObject.transform.position.y - minY)/(maxY-minY));
		float screenPosRound = Mathf.Round(screenpos * 100);

		print(screenpos+" "+screenPosRound);

	}
	
	void OnMouseUp (){
		Screen.showCursor = true;
	}
}

/*
 * Holds the cargo warning's label and confirm button, and sets their displayed text.
 */
using UnityEngine;

public class GUICargoWarningWindow : MonoBehaviour {
	public dfLabel message;
	public dfButton confirmButton;

	public void SetMessage(string _message) {
		message.Text = _message;
	}

	public void SetButtonText(string _text) {
		confirmButton.Text = _text;
	}
}

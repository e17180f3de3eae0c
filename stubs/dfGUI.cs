// Stand-in for the Daikon Forge GUI controls (dfGUI): only the members that src/ and host/ call.
// A control is visible when it and every control above it are shown; Click is bound by the scene.
using System;
using UnityEngine;

public class dfControl : MonoBehaviour {
	bool shown = true;
	public int ZOrder;
	public bool IsEnabled = true;
	public Action Click;

	public bool IsVisible {
		get {
			Transform parent = transform.parent;
			dfControl above = parent == null ? null : parent.gameObject.GetComponent<dfControl>();
			return shown && (above == null || above.IsVisible);
		}
		set { shown = value; }
	}

	public void Show() { shown = true; }
	public void Hide() { shown = false; }
	public void Enable() { IsEnabled = true; }
}

public class dfLabel : dfControl {
	public string Text = "";
}

public class dfButton : dfControl {
	public string Text = "";
}

public class dfSprite : dfControl {
	public string SpriteName = "";
}

public class dfPanel : dfControl { }

public class dfScrollPanel : dfControl { }

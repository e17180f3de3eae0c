// Stand-in for iTween: ValueTo (linear, once or pingPong, by speed) and AudioTo, run on frames by the
// iTween component that each call adds to its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	AudioSource source;
	float elapsed, volumeFrom, pitchFrom;

	public static Hashtable Hash(params object[] _args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < _args.Length; i += 2) hash[_args[i]] = _args[i + 1];
		return hash;
	}

	// Moves from "from" to "to" at "speed" units a second, handing each value to "onupdate" by SendMessage.
	public static void ValueTo(GameObject _target, Hashtable _args) {
		_target.AddComponent<iTween>().args = _args;
	}

	// Moves the target's AudioSource volume and pitch to the given values over _time seconds.
	public static void AudioTo(GameObject _target, float _volume, float _pitch, float _time) {
		iTween tween = _target.AddComponent<iTween>();
		tween.source = _target.GetComponent<AudioSource>();
		tween.volumeFrom = tween.source.volume;
		tween.pitchFrom = tween.source.pitch;
		tween.args = Hash("volume", _volume, "pitch", _pitch, "time", _time);
	}

	float Arg(string _key) { return Convert.ToSingle(args[_key]); }

	void Update() {
		elapsed += Time.deltaTime;
		if (source != null) {
			float k = Math.Min(1, elapsed / Arg("time"));
			source.volume = volumeFrom + (Arg("volume") - volumeFrom) * k;
			source.pitch = pitchFrom + (Arg("pitch") - pitchFrom) * k;
			return;
		}
		float from = Arg("from"), to = Arg("to");
		float legs = elapsed * Arg("speed") / Math.Abs(to - from);
		float along = (string)args["looptype"] == "pingPong" ? (legs % 2 <= 1 ? legs % 2 : 2 - legs % 2) : Math.Min(1, legs);
		gameObject.SendMessage((string)args["onupdate"], from + (to - from) * along);
	}
}

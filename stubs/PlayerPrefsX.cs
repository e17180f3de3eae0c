// Stand-in for PlayerPrefsX: booleans kept as PlayerPrefs ints (1 true, 0 false).
using UnityEngine;

public static class PlayerPrefsX {
	public static void SetBool(string _key, bool _value) { PlayerPrefs.SetInt(_key, _value ? 1 : 0); }
	public static bool GetBool(string _key) { return PlayerPrefs.GetInt(_key) == 1; }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the ten best scores of each mode in PlayerPrefs as key0 to key9, best first.
/// </summary>
public static class PlayerHighScores {

	public static void AddScore(string _key, int _score) {
		List<int> _scores = GetScores(_key);
		_scores.Add(_score);
		_scores.Sort();

		// Buyout scores are turns played, where fewer is better
		if(_key!="BuyoutHighScores")
			_scores.Reverse();

		for(int i = 0; i<_scores.Count && i<10; i++) {
			PlayerPrefs.SetInt(_key+i, _scores[i]);
		}
	}

	public static List<int> GetScores(string _key) {
		List<int> _scores = new List<int>();
		for(int i = 0; PlayerPrefs.HasKey(_key+i); i++) {
			_scores.Add(PlayerPrefs.GetInt(_key+i));
		}
		return _scores;
	}
}

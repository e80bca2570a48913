/*
 * Shows a dialog whenever the player wins trophies, naming the first trophy and counting the rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class TrophiesWonNotification : MonoBehaviour {
	public GameObject Player;

	void Awake() {
		Player.GetComponent<PlayerTrophies>().OnTrophiesWon += ShowTrophiesWonNotification;
	}

	private void ShowTrophiesWonNotification(IEnumerable<Trophy> trophies) {
		string trophiesWonDialog = GenerateTrophiesWonDialog(trophies);
		DialogManager.Instance.ShowSubmitDialog("Awesome!", trophiesWonDialog, delegate(bool result) { });
	}

	private string GenerateTrophiesWonDialog(IEnumerable<Trophy> trophies) {
		string result;

		int count = trophies.Count();

		if (count > 1) {
			// Three trophies give "New trophies won, including X and 2 others", two give "and 1
			// other", and one gives "X trophy won!".
			int otherDisplayCount = count - 1;
			result = "New trophies won, including " + trophies.First().Name + " and " + (otherDisplayCount > 1 ? otherDisplayCount + " others" : "1 other");
		} else {
			result = trophies.First().Name + " trophy won!";
		}

		return result;
	}
}

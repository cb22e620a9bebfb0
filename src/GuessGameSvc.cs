using UnityEngine;

/// <summary>
/// The answer slots of the current level, one per letter of its "answer", each holding the index
/// of the tile put there, or -1. The slots start empty on each level.
/// </summary>
public class GuessGameSvc : MonoBehaviour {

	public static GuessGameSvc instance = null;

	public BulletListClip bulletList;
	public CDPlayerClip cdPlayer;

	private int[] targets = null;

	void Awake() {
		instance = this;
	}

	int[] Targets() {
		if (targets == null) {
			targets = new int[LevelSvc.instance.CurrentLevelObj["answer"].str.Length];
			for (int i = 0; i < targets.Length; i++) {
				targets[i] = -1;
			}
		}
		return targets;
	}

	/// <summary>
	/// Puts tile idx into the first empty slot; false when none is empty.
	/// </summary>
	public bool Bullet2Target(int idx) {
		var pos = System.Array.IndexOf(Targets(), -1);
		return pos >= 0 && Bullet2Target(idx, pos);
	}

	/// <summary>
	/// Puts tile idx into slot pos; false when pos lies outside the answer or the slot is taken.
	/// </summary>
	public bool Bullet2Target(int idx, int pos) {
		if (pos < 0 || pos >= Targets().Length || targets[pos] >= 0) {
			return false;
		}
		targets[pos] = idx;
		return true;
	}

	/// <summary>
	/// Once every slot is filled: the right answer moves on to the next level (level+1 of the
	/// match, else level 1 of the next match, else the same level) and reloads the board and the
	/// CD player; a wrong one gives each placed tile back to the board. Either way the slots empty.
	/// </summary>
	public void CheckWin() {
		var level = LevelSvc.instance.CurrentLevelObj;
		var placed = Targets();
		string word = string.Empty;
		foreach (var idx in placed) {
			if (idx < 0) {
				return;
			}
			word += level["bullet"][idx].str;
		}
		targets = null;

		if (word != level["answer"].str) {
			foreach (var idx in placed) {
				bulletList.AddOne(idx);
			}
			return;
		}

		var current = LevelSvc.instance.CurrentObj;
		int numMatch = (int)current["currentMatch"].n;
		int numLevel = (int)current["currentLevel"].n + 1;
		var next = LevelSvc.instance.GetCurrentLevel(numMatch, numLevel);
		if (!next) {
			numMatch += 1;
			numLevel = 1;
			next = LevelSvc.instance.GetCurrentLevel(numMatch, numLevel);
		}
		if (next) {
			current = new JSONObject();
			current.AddField("currentMatch", numMatch);
			current.AddField("currentLevel", numLevel);
			LevelSvc.instance.CurrentObj = current;
			LevelSvc.instance.CurrentMatchObj = LevelSvc.instance.GetCurrentMatch(numMatch);
			LevelSvc.instance.CurrentLevelObj = next;
			LevelSvc.instance.SetCurrent(current);
		}
		bulletList.ReLoad();
		cdPlayer.ReLoad();
	}
}

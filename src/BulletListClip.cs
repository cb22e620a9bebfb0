/*
 * Lays out a fixed grid of 24 letter buttons, fills them from the current level's "bullet" list
 * and lets the player send letters to the guessing game. BuildUI runs once, from whichever of
 * OnEnable or Start comes first: it instantiates the buttons, positions them with TransUI and then
 * calls LoadData. ReLoad repeats only LoadData, for a new level. StateTable maps each button index
 * to an object holding its index, letter and state, and the click and hint methods read it
 * together with ObjectTable, whose order matches. The hint methods skip inactive buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletListClip : MonoBehaviour {

	/// <summary>
	/// Buttons in creation order, so entry i is the button shown for StateTable key i.
	/// </summary>
	private List<GameObject> ObjectTable = new List<GameObject>();
	public float _ObjectWidth = 0;
	public float _ObjectHeight = 0;
	public int _TableRowCount = 3;
	public int _TableColCount = 8;
	Dictionary<int, JSONObject> StateTable;

	public int pageID = 0;
	public bool isBuild = false;
	
	
	/// <summary>
	/// OnEnable can run before Start, so both carry the same guard and the grid is built once.
	/// </summary>
	void OnEnable() {
		if (!isBuild) {
			BuildUI ();			
			isBuild = true;
		}
	}
	
	void Start() {		
		if (!isBuild) {
			BuildUI ();			
			isBuild = true;
		}
	}
	
	public int Count {
		get {
			return ObjectTable.Count;
		}
	}
	
	public GameObject getObjects(int index) {
		return ObjectTable[index];
	}
	
	public void ADDObjects(GameObject o) {
		o.transform.parent = gameObject.transform;
		
		o.transform.localPosition = Vector3.zero;
		o.transform.localRotation = Quaternion.identity;
		o.transform.localScale = Vector3.one;
		ObjectTable.Add(o);
	}



	
	


	
	public void BuildUI() {
		// The count of 24 is the default 3 rows by 8 columns. Each button stores its own index in
		// UserData so that the shared click handler can tell which one was pressed.
		for (int i = 0; i < 24; i++) {
			Object prefab = Resources.Load("Prefabs/OneBullet");
			GameObject go = Object.Instantiate(prefab) as GameObject;
			UserData ud = go.AddComponent<UserData>();
			ud.JsData = new JSONObject(i);
			ADDObjects(go);				
			UIEventListener.Get(go).onClick = OnBulletBtnClick;				
		}
				
		TransUI ();//build ok
		LoadData ();
	}

	public void ShowOneLetter() {
		// Walks the active buttons in order and stops at the first one whose letter occurs in the
		// answer and for which Bullet2Target returns true; that button is hidden and costs 10
		// coins. IndexOf gives only the first occurrence, so for the answer "BOOK" the letter "O"
		// is always sent to position 1.
		for (int i = 0; i < StateTable.Count; i++) {
			bool act = NGUITools.GetActive(ObjectTable[i]);
			if (!act) {continue;}
			
			var idx = (int)StateTable[i]["idx"].n;
			if (idx >= 0) {
				var letter = StateTable[i]["name"].str;
				var answer = LevelSvc.instance.CurrentLevelObj["answer"].str;
				var pos = answer.IndexOf(letter);

				if(pos >=0) {
				var isTrue =  GuessGameSvc.instance.Bullet2Target(idx, pos);
						if (isTrue) {
							NGUITools.SetActive(ObjectTable[idx], false);
							LevelSvc.instance.AdjustCoin(-10);
							GuessGameSvc.instance.CheckWin();
							break;
						}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Hides the first active button whose letter does not occur in the answer, at a cost of 5
	/// coins, and stops there.
	/// </summary>
	public void RemoveOneLetter() {
		for (int i = 0; i < StateTable.Count; i++) {
			bool act = NGUITools.GetActive(ObjectTable[i]);
			if (!act) {continue;}
			var idx = (int)StateTable[i]["idx"].n;
			if (idx >= 0) {
				var letter = StateTable[i]["name"].str;
				var answer = LevelSvc.instance.CurrentLevelObj["answer"].str;
				var pos = answer.IndexOf(letter);			
				if(pos <0) {			
					NGUITools.SetActive(ObjectTable[idx], false);
					LevelSvc.instance.AdjustCoin(-5);
					break;
				}
			}
		}
	}
	
	public void OnBulletBtnClick(GameObject btn) {
		var ud = btn.GetComponent<UserData>();
		var idx = (int)ud.JsData.n;
		// The stored idx equals the button index as LoadData built it; only non-negative entries
		// are sent to the game, and the win check runs after each one.
		var callIdx = (int)StateTable[idx]["idx"].n;
		if (callIdx >= 0) {
			var isTrue =  GuessGameSvc.instance.Bullet2Target(callIdx);
			if (isTrue) {
				NGUITools.SetActive(btn, false);
			}
			
			GuessGameSvc.instance.CheckWin();
		}
	}
	
	public bool AddOne(int idx) {
		
		NGUITools.SetActive(ObjectTable[idx], true);
		
		return true;
	}
	
	public void LoadData() {
		
		//state table
		StateTable = new Dictionary<int, JSONObject>();
		// Each entry of the level's "bullet" array becomes one StateTable row, keyed by its
		// position and starting with state 1.
		for (int i = 0; i < LevelSvc.instance.CurrentLevelObj["bullet"].list.Count; i++) {
			var js = LevelSvc.instance.CurrentLevelObj["bullet"][i];
			var data = new JSONObject();
			data.AddField("idx",i);
			data.AddField("name",js);
			data.AddField("state",1);
			StateTable.Add(i,data);
		}
				
		//transfer format
		// take off -1 is for calc the up bound, and finally +1 is to offset the up bound
		int totalCount = StateTable.Count;
		// For example, 17 letters with 8 columns give 16 / 8 + 1 = 3 rows, and 16 letters give 15
		// / 8 + 1 = 2.
		int RowCount = (totalCount - 1) / _TableColCount + 1;
		
		//reset ui state
		for (int i = 0; i < ObjectTable.Count; i++) {
			// Buttons past the letter count are hidden and skipped. The rest are reset to the
			// Normal state and show their letter in upper case.
			if(i < totalCount)
			{NGUITools.SetActive(ObjectTable[i], true);}
			else
				{NGUITools.SetActive(ObjectTable[i], false); continue;}
			
			var stateSprite = ObjectTable[i].GetComponent<StateSprite>();
			stateSprite.CurrentState = "Normal";		
			stateSprite.label.text = StateTable[i]["name"].str.ToUpper();
		}
	}
	
	
	public void ReBuild() {
		
	}
	
	public void ReLoad() {
		
		LoadData ();
	}

	public void TransUI() {
		// default is 3 * 8
		var offsetY = (_TableRowCount - 1) / 2.0f *_ObjectHeight;//table height
		if (_TableRowCount == 1) {
			_TableColCount = ObjectTable.Count;			
		}		
		var offsetX =(_TableColCount - 1) / 2.0f * _ObjectWidth;//table width
		
		for (int i = 0; i < ObjectTable.Count; i++) {			
			int rowIdx = i / _TableColCount;
			int colIdx = i % _TableColCount;
			
			var to = new Vector3(colIdx * _ObjectWidth - offsetX ,
			                     (_TableRowCount - 1 - rowIdx) * _ObjectHeight - offsetY, 0);
			ObjectTable[i].transform.localPosition = to;
		}
	}
	
	
	void Update () {
	
	}
}

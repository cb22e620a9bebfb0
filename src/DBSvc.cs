using UnityEngine;

/// <summary>
/// The quiz's key-value store, kept by FileDataSource in SaveData.data. instance is set in Awake;
/// the store is opened in Start, and IsReady is true from then on.
/// </summary>
public class DBSvc : MonoBehaviour {

	public static DBSvc instance = null;

	private FileDataSource dataSource = null;

	private bool isReady = false;
	public bool IsReady {
		get { return isReady; }
	}

	void Awake() {
		instance = this;
	}

	void Start() {
		dataSource = new FileDataSource();
		dataSource.init();
		isReady = true;
	}

	/// <summary>
	/// Null when the key was never stored.
	/// </summary>
	public JSONObject GetKV(string key) {
		return dataSource.getJsonData(key);
	}

	/// <summary>
	/// Adds or replaces the value and writes the store to disk.
	/// </summary>
	public bool SetKV(string key, JSONObject value) {
		dataSource.saveData(key, value);
		return true;
	}
}

/*
 * Persists quiz progress and a coin balance through DBSvc key-value storage. Start stores the
 * static instance and launches Init, which polls until DBSvc reports ready. Init then loads the
 * current match/level record (or seeds it), resolves the match and level objects from it, and
 * loads the coin count (or seeds it) before setting IsReady. Callers should wait for IsReady
 * before reading Coin or the current objects, since coin stays -1 until then.
 */
using UnityEngine;
using System.Collections;

public class LevelSvc : MonoBehaviour 
{
    public static LevelSvc instance = null;
    
	private JSONObject currentObj;
    private JSONObject currentMatchObj;
    private JSONObject currentLevelObj;
	
	private bool isReady = false;
    public bool IsReady {
        get { return isReady; }
    }

    public int InitCoin = 5000;
	/// <summary>
	/// -1 marks a balance that has not been loaded yet. GetCoin also returns -1 when nothing is
	/// stored, which Init uses as its cue to seed InitCoin.
	/// </summary>
	private int coin = -1;
	
	public int Coin {
		get { return coin; }
	}

    public JSONObject CurrentObj {
		get { return currentObj; }
		set { currentObj = value; }
	}
    public JSONObject CurrentMatchObj {
		get { return currentMatchObj; }
		set { currentMatchObj = value; }
	}
    public JSONObject CurrentLevelObj {
		get { return currentLevelObj; }
		set { currentLevelObj = value; }
	}
    // Use this for initialization
    void Start () 
    {
        instance = this;
        StartCoroutine( Init() );
    }
	
	IEnumerator Init ()
	{
		// Polls every 0.05 seconds so that no key lookups run before the storage service reports
		// ready.
		while(!DBSvc.instance.IsReady) {
			yield return new WaitForSeconds(0.05f);
		}
		
        currentObj = GetCurrent();
        // With no saved progress, this seeds match 1, level 1 and writes it back, so later runs
        // find a stored record.
        if (!currentObj) {
            currentObj = new JSONObject();
            currentObj.AddField("currentMatch",1);
            currentObj.AddField("currentLevel",1);
            SetCurrent( currentObj );
        }
        
        currentMatchObj = GetCurrentMatch((int)currentObj["currentMatch"].n);
        // Level keys are nested under their match; for example, match 2, level 3 reads
        // "quiz:m2:t3".
        currentLevelObj = GetCurrentLevel((int)currentObj["currentMatch"].n, (int)currentObj["currentLevel"].n);
        
		coin = GetCoin();
		if (coin < 0) {
			coin = InitCoin;
			
			SetCoin(coin);
		}
		
		isReady = true;

        yield return null;
    }
    
    public JSONObject GetCurrent()
    {
        string strKey = "current";
        
		return DBSvc.instance.GetKV( strKey );
    }
    
    public bool SetCurrent(JSONObject data)
    {
        string strKey = "current";
        
		return DBSvc.instance.SetKV( strKey, data );
    }

    public JSONObject GetCurrentMatch(int num)
    {
        string strKey = string.Format("quiz:m{0}", num);

		return DBSvc.instance.GetKV( strKey );
    }
    
    public bool SetCurrentMatch(int num,JSONObject obj)
    {
        string strKey = string.Format("quiz:m{0}", num);
        
		return DBSvc.instance.SetKV( strKey, obj );
    }
    
    public JSONObject GetCurrentLevel(int numMatch,int numLevel)
    {
        string strKey = string.Format("quiz:m{0}:t{1}", numMatch, numLevel);

		return DBSvc.instance.GetKV( strKey );
    }
    
    public bool SetCurrentLevel(int numMatch,int numLevel, JSONObject obj)
    {
        string strKey = string.Format("quiz:m{0}:t{1}", numMatch, numLevel);
        
		return DBSvc.instance.SetKV( strKey, obj );
    }

	/// <summary>
	/// Adds f (negative to spend), clamps the total to 0..60000 and writes it back, so 59000 + 2000
	/// stores 60000. The return value is the result of SetKV.
	/// </summary>
	public bool AdjustCoin(int f)
	{
		string strKey = "coin";
		
        coin += f;
        if (coin < 0) { coin = 0; }
        else if (coin > 60000) { coin = 60000; }
        
		return DBSvc.instance.SetKV( strKey, new JSONObject(coin) );
	}
	
	public int GetCoin()
	{
		string strKey = "coin";
		
		// This local shadows the coin field, so reading the stored value leaves the cached balance
		// unchanged.
		int coin = -1;

		JSONObject jsonData = DBSvc.instance.GetKV( strKey );
		if (jsonData) {
            coin = (int)jsonData.n;
		}
		
		return coin;
	}
	
	bool SetCoin(int data)
	{
        string strKey = "coin";
        
		return DBSvc.instance.SetKV( strKey, new JSONObject(data) );
    }
    
    // Update is called once per frame
    void Update () 
    {
    }
}

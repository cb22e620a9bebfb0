/*
 * Provides one scene-wide component, found or created on a GameObject named "SQLiteManager" on
 * first Instance access, that hands out one SQLiteAsync per name and persists across scene loads
 * once Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SQLiteManager : MonoBehaviour 
{
	private SQLiteManager()
	{
		
	}
	private static SQLiteManager instance = null;
	
	Dictionary<string,SQLiteAsync> dbs = new Dictionary<string, SQLiteAsync> ();

	public SQLiteAsync GetSQLiteAsync(string name)
	{
		// An unknown name gets a new SQLiteAsync, and later calls with that name return the same
		// one.
		if (!dbs.ContainsKey (name)) {
			dbs[name] = new SQLiteAsync();
		}
		return dbs [name];
	}
	
	public static SQLiteManager Instance
	{
		get{
			if (instance == null)
			{
				GameObject go= GameObject.Find("SQLiteManager");
				if(go == null)
				{
					go = new GameObject("SQLiteManager");
				}
				
				instance = go.GetComponent<SQLiteManager>();
				if (instance == null)
				{
					instance = go.AddComponent("SQLiteManager") as SQLiteManager;
				}
			}
			return instance;
		}
	}	

	void Start () 
	{
		DontDestroyOnLoad (gameObject);
	}
	
}

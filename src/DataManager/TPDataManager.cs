/*
 * Lazily creates a single manager that loads the "DataTable/TPData" XML table and answers
 * skill-value lookups. Rows are indexed by car level, then by skill level, and for a repeated pair
 * the first row is kept.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using DataTable;

namespace DataManager{
public class TPDataManager {
	
	private static TPDataManager _instance = null;
	private Dictionary<string, Dictionary<int, TPData>> tpDatas = new Dictionary<string, Dictionary<int, TPData>>();
	
	/// <summary>
	/// The constructor also sets the shared instance, so constructing one directly replaces it
	/// without loading data.
	/// </summary>
	public TPDataManager()
	{
		_instance = this;
	}
	
	public static TPDataManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new TPDataManager();
					
				_instance.loadTpData("DataTable/TPData");
			}
			return _instance;
		}
	}
	
	
	public void loadTpData(string path)
	{
	
		XmlDocument doc = DataUtility.ReadXml(path);
		// A missing file is only logged, and nothing is loaded.
		if(doc==null)
		{
			Debug.LogError(path+" not found!");
			return;
		}
		JSONObject xmlDoc = DataUtility.ParseDataTableXmlDoc(doc);
		

		
		foreach (JSONObject js in xmlDoc.list) {
			var tpData = new TPData();
			tpData.init(js);
			if (!tpDatas.ContainsKey(tpData.CarLevel))
			{
				Dictionary<int,TPData> subData2 = new Dictionary<int, TPData>();
				subData2.Add(tpData.SkillLevel, tpData);
				tpDatas.Add(tpData.CarLevel, subData2);
			}else if(!tpDatas[tpData.CarLevel].ContainsKey(tpData.SkillLevel))
			tpDatas[tpData.CarLevel].Add(tpData.SkillLevel, tpData);
		}
	}
	
	
	public int GetSkillValue(string carLevel, int skillLevel)
	{
		// An unknown car or skill level gives 0, the same as a row whose value failed to parse.
		int result = 0;
		if (tpDatas.ContainsKey(carLevel))
		{
			Dictionary<int, TPData> subDatas = tpDatas[carLevel];
			if (subDatas.ContainsKey(skillLevel))
			{
				result = subDatas[skillLevel].SkillValue;
			}
		}
		return result;
	}
}
}

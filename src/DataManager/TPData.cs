/*
 * Holds one parsed row of car level, skill level and skill value, filled by init from the string
 * fields of a JSON node. A numeric field that fails int.TryParse is left at 0.
 */
using UnityEngine;
using DataTable;

namespace DataManager{
public class TPData {

	string _CarLevel;
	
	public string CarLevel {
		get {
			return  _CarLevel;
		}
	}
						
	int _SkillLevel;
	
	public int SkillLevel {
		get {
			return  _SkillLevel;
		}
	}
						
	int _SkillValue;
	
	public int SkillValue {
		get {
			return  _SkillValue;
		}
	}
						

	private JSONObject metaData ;
	
	
	
	public TPData()
	{
	}
		
	public JSONObject MetaData
	{
		set
		{
			metaData = value;
		}
	}
	/// <summary> 初始化
	/// </summary>
	public void init(JSONObject jsNode) 
	{		
		_CarLevel =  jsNode[@"CarLevel"].str;
						
		int.TryParse(jsNode[@"SkillLevel"].str, out _SkillLevel);
						
		int.TryParse(jsNode[@"SkillValue"].str, out _SkillValue);
						
	}
	
}
}

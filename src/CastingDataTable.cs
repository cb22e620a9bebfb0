/*
 * Loads a JSON table of rows keyed by a "Key" field and indexes selected columns for reverse
 * lookup. loadTable reads the column names and their group numbers. analyse then builds one empty
 * value-to-keys index per indexed column and groups the column names by number, and addValue fills
 * those indexes row by row, so analyse must run before any row is added. findByValue returns the
 * keys whose rows match every query field, and findLike returns the key matching the most fields.
 * A query field named after an indexed column searches every column of that column's group.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CastingDataTable {

	/// <summary>
	/// Maps a row key to its full row; the first row with a given key is the one kept.
	/// </summary>
	private Dictionary<JSONObject,JSONObject> metaTable = new Dictionary<JSONObject,JSONObject>();
	private List<string> colNames = new List<string>();
	private Dictionary<string, int> keys = new Dictionary<string, int>();
	/// <summary>
	/// Maps a group number to the names of its indexed columns.
	/// </summary>
	private Dictionary<int, List<string>> groupKeys = new Dictionary<int, List<string>>();
	
	/// <summary>
	/// For each indexed column, maps a cell value to the keys of the rows holding it.
	/// </summary>
	Dictionary<string, Dictionary<JSONObject,List<JSONObject>>> searchMap = new Dictionary<string, Dictionary<JSONObject,List<JSONObject>>> ();
	/// <summary>
	/// For each row key, the cells of its indexed columns, collected per group number.
	/// </summary>
	Dictionary<JSONObject, Dictionary<int, List<JSONObject>>> keyGroupValuesMap = new Dictionary<JSONObject, Dictionary<int, List<JSONObject>>>();

	public JSONObject findByKey(JSONObject key) {
		if (metaTable.ContainsKey(key))
						return metaTable [key];
		return null;
	}



	public Dictionary<JSONObject, JSONObject> getMetaTable() {
		return metaTable;
	}

	/// <summary>
	/// Each field of v is matched against every column in its group; a row qualifies only if it
	/// matches all fields. Unknown field names give group -1, which has no keys, so no row matches.
	/// </summary>
	public List<JSONObject> findByValue(JSONObject v) {

		List<List<JSONObject>> totalList = new List<List<JSONObject>>();

		foreach(var key in v.keys) {
			int groupID = getGoupID(key);
			var searchKeys = getKeysByGroupID(groupID);
			var value = v[key];
			var dataSet = new List<JSONObject>();
			foreach(var sk in searchKeys) {
				var set = getDataSet(sk,value);
				if(set !=null) {
					dataSet = dataSet.Union(set,new JsonObjectEquality()).ToList();
					dataSet = dataSet.Distinct(new JsonObjectEquality()).ToList();
				}
			}
			totalList.Add(dataSet);
		}

		// Intersection starts from the first field's set, and intersecting that set with itself
		// leaves it unchanged. An empty query gives an empty result.
		var intersectList = new List<JSONObject>();
		if(totalList.Count > 0)
			intersectList.InsertRange(0,totalList[0]);

		foreach(var a in totalList  ) {
			intersectList = intersectList.Intersect(a,new JsonObjectEquality()).ToList();
		}

		List<JSONObject> finalResults = new List<JSONObject>();
		foreach(var k in intersectList) {
			var value = findByKey(k);
			if(keyGroupValuesMap.Count ==0)
			{	finalResults.Add(k);}
			else		
			{
				
				var checkValues = keyGroupValuesMap[k];
				
				if(value == null)	
					continue;
				bool isTrue = true;
				
				{
					// Second check per row: query values are grouped by group number, and the
					// row's cells in that group must contain every distinct query value. For
					// example, querying A and B on two columns of one group passes a row whose
					// group cells are A and B.
					Dictionary<int, List<JSONObject>> queryGroups = new Dictionary<int, List<JSONObject>>();
					foreach(var key in v.keys) {
						int groupID = getGoupID(key);
						var queryValue = v[key];
						if(!queryGroups.ContainsKey(groupID))
							queryGroups.Add(groupID,new List<JSONObject>());
						var queryValues = queryGroups[groupID];
						queryValues.Add(queryValue);
					}
					
					foreach(var a in queryGroups) {
						var queryValues = a.Value;
						
						var rowValues = checkValues[a.Key];
						
						var foundValues = rowValues.Intersect(queryValues,new JsonObjectEquality()).ToList();
						// Distinct makes a value repeated in the query count once.
						isTrue = foundValues.Count == queryValues.Distinct(new JsonObjectEquality()).Count();
						
						if(!isTrue)
						{break;	}
						
					}
					
					
					if(isTrue)
						finalResults.Add(k);
					
				}	
				
			}
		}
		finalResults = finalResults.Distinct(new JsonObjectEquality()).ToList();
		return finalResults	;
	}

	public JSONObject findLike(JSONObject v) {
		
		List<List<JSONObject>> totalList = new List<List<JSONObject>>();
		
		foreach(var key in v.keys) {
			int groupID = getGoupID(key);
			var searchKeys = getKeysByGroupID(groupID);
			var value = v[key];
			var dataSet = new List<JSONObject>();
			foreach(var sk in searchKeys) {
				var set = getDataSet(sk,value);
				if(set !=null) {
					dataSet = dataSet.Union(set,new JsonObjectEquality()).ToList();
					dataSet = dataSet.Distinct(new JsonObjectEquality()).ToList();
				}
			}
			totalList.Add(dataSet);
		}
		
		// Counts how many query fields each key matched. Each field's set is already distinct, so
		// it adds at most one per key.
		var intersectList = new Dictionary<JSONObject,int>();
		foreach(var a in totalList) {
			foreach(var aa in a) {
				if(intersectList.ContainsKey(aa)) {
					intersectList[aa]++;
				} else
				{intersectList.Add(aa,1);}
				
			}
		}
		
		// Ties go to whichever key comes first in enumeration. When nothing matches, the result is
		// a new empty JSONObject rather than null.
		int maxCount = -1;
		JSONObject result = new JSONObject();
		foreach (var aa in intersectList) {
			if(aa.Value > maxCount) {
				result = aa.Key;
				maxCount = aa.Value;
			}
		}
		return result;

	}

	public void loadTable(string tableName, string tablePath) {
		string txt = DataTable.DataUtility.ReadCastingDataTableFile(tablePath);
		JSONObject r = new JSONObject(txt);
		//load col names:
		for (int i = 0; i < r["ColumnNames"].list.Count; i++) {

			colNames.Add(r["ColumnNames"][i].str);
			// Only columns with a positive Keys2 entry are indexed, and that entry is their group
			// number. Keys2 is read at the same index as ColumnNames, so it needs at least as many
			// entries. A second loadTable call on the same instance repeats the names, and
			// Dictionary.Add throws.
			if(r["Keys2"][i].n >0)
				keys.Add(r["ColumnNames"][i].str,(int)r["Keys2"][i].n);
		}
		
		//keys:{
		//group id -> e.g. name-> A,B,C </group id>
		//}
		
		analyse();
		
		// Each row needs a "Key" field, which becomes its primary key.
		for (int i = 0; i < r["Value"].list.Count; i++) {
			var row = r["Value"][i];
			var pk = row["Key"];
			addValue(pk,row);
		}
	}
	
	
	public int size() {
		return metaTable.Count;
	}

	/// <summary>
	/// Returns -1 for columns that are not indexed, and no group is ever stored under -1.
	/// </summary>
	public int getGoupID(string keyName) {
	
		if(keys.ContainsKey(keyName))
		{return keys[keyName];}
		return -1;
	}

	/// <summary>
	/// Returns null when the column is not indexed or no row holds the value.
	/// </summary>
	List<JSONObject> getDataSet(string key, JSONObject v) {
		//search the search Map by key
		if( !searchMap.ContainsKey(key))
		{return null;}
		Dictionary<JSONObject,List<JSONObject>>subSearchMap = searchMap[key];
		//From a matched Key Source to get the Result Key Source
		if( !subSearchMap.ContainsKey(v))
		{return null;}
		return subSearchMap[v];	}

	List<string> getKeysByGroupID(int gid) {
		//From the Id of collection to get the "Search Space's Key"
		if(!groupKeys.ContainsKey(gid))
		{return new List<string>();}
		else
			return groupKeys[gid];
	}
	
	void analyse() {
		
		foreach (var k in keys) {
			var newSearchMap = new Dictionary<JSONObject,List<JSONObject>>();
			searchMap.Add(k.Key, newSearchMap);
			
			if(groupKeys.ContainsKey(k.Value)) {
				groupKeys[k.Value].Add(k.Key);
			} else {
				List<string> kGroup = new List<string>();
				kGroup.Add(k.Key);
				groupKeys.Add(k.Value,kGroup);
			}
		}
	}

	void addValue(JSONObject key, JSONObject data) {
		// A repeated key is ignored entirely, so its row adds nothing to any index.
		if(metaTable.ContainsKey(key))
		{
		return ;}
		
		metaTable.Add(key,data);
		var groupVK = new Dictionary<int, List<JSONObject>>();
		
		foreach(var kp in keys) {
			string kpKey = kp.Key;
			int kpVal = kp.Value;
			var keySearchMap = searchMap[kpKey];

			var currentValues = data[kpKey];
			
			if(keySearchMap.ContainsKey(currentValues)) {
				
				keySearchMap[currentValues].Add(key);
			} else
			{
				var add = new List<JSONObject>();
				add.Add(key);
				keySearchMap.Add(currentValues,add);
			}
			
			//begin group saving
			if(!groupVK.ContainsKey(kpVal)) {
				var add = new List<JSONObject>();
				groupVK.Add(kpVal,add);
			}
			// For example, columns X and Y in group 1 holding p and q give the row {1: [p, q]}.
			groupVK[kpVal].Add(data[kpKey]);
		}
		
		if(groupVK.Count >0)
			keyGroupValuesMap.Add(key,groupVK);
	}


}

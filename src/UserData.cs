/*
 * Holds a JSONObject and a Unity Object on a GameObject through plain get/set properties.
 */
using UnityEngine;

public class UserData : MonoBehaviour {
	private JSONObject jsData   = null;
	private Object objData = null;
   	
	public JSONObject JsData{get{ return jsData;} set{jsData = value;}}
	public Object ObjData{get{ return objData;} set{objData = value;}}
	
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}

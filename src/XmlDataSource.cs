/*
 * Stores string values as the inner text of elements under a Root element in SaveData.xml, and
 * mirrors the loaded ones in a dictionary. init must run first: it picks the path, then loads the
 * file or builds an empty document with a Root element. A key can be read only after loadData has
 * copied its element or saveData has written it. Every save rewrites the file.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class XmlDataSource : DataSource {
	public XmlDataSource() {}
				
	private static XmlDataSource _instance = null;
	private static XmlDataSource Instance {
		get {
			return _instance;
		}
	}

	public override void init() {
		_instance = this;
		path = null;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
						path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
						path = path.Substring(0, path.LastIndexOf('/')) + "/Documents/SaveData.xml";
				} else {
						path = Application.dataPath + "/SaveData.xml";
				}
		doc = new XmlDocument ();
		// With no resolver, Load does not fetch external resources that the file refers to.
		doc.XmlResolver = null;
		if (File.Exists (path)) {
						using (FileStream fs = File.OpenRead (path)) {
						doc.Load (fs);
						database.Clear();
						root = doc.SelectSingleNode ("Root");
						}
		} else {
						XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                       
						XmlElement _root = doc.CreateElement("Root");
                        
						doc.AppendChild(_root);
						database.Clear();
						root = doc.SelectSingleNode ("Root");
				}
	}
	
	public override void loadData(string dataKey) {
				
		// Keys are used as XPath expressions relative to Root, so they must be valid element
		// names. A missing element is created with an empty value, which also writes the file.
		XmlNode node = root.SelectSingleNode (dataKey);
		if(node!=null) {
            if(database.ContainsKey(dataKey))
            { return ; }
			database.Add(node.Name,node.InnerText);
				} else {
			saveData(dataKey,string.Empty);
				}
	}
	
	public override bool isLoaded(string dataKey) {
		return database.ContainsKey(dataKey);
		}
	
	public override string getData(string dataKey) {
		if (!isLoaded(dataKey)) {
                        return string.Empty;
                }
				
				return database [dataKey];
		}

	public override void autoSave() {
		}
	
	public override void saveData(string dataKey, string dataValue) {
		if (isLoaded (dataKey)) {
						database [dataKey] = dataValue;
				} else {
						database.Add(dataKey,dataValue);
				}
		
		// Only the first element with this name is updated, and a new one is appended when there
		// is none.
		XmlNode node = root.SelectSingleNode (dataKey);
		if(node==null) {
			node = doc.CreateElement(dataKey);
			root.AppendChild(node);
				}
		// The value is set as inner text, so markup in it is escaped and reads back as saved.
		node.InnerText = dataValue;

		doc.Save(path);
			
		}

	private string path;
	private XmlDocument doc;
	private XmlNode root;
	private Dictionary<string ,string> database = new Dictionary<string,string>();


}

/*
 * Keeps all saved values in one JSON object stored in SaveData.data. init must run before any
 * other call: it picks the path, reads and decodes the file, and sets the static Instance. Each
 * save writes the whole object back as Base64 text with the two halves of every byte swapped.
 */
using UnityEngine;
using System.IO;

class FileDataSource : DataSource
{
	private static FileDataSource _instance = null;
	public static FileDataSource Instance {
		get {
			return _instance;
		}
	}
				
	private string path;  
	
	public override void init()
	{
		
		_instance = this;
		path = null;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// Drops the last five characters of dataPath and then its last folder, and places the
			// file in a Documents folder there.
			path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/')) + "/Documents/SaveData.data";
		} else {
			path = Application.dataPath + "/SaveData.data";
		}
		if (File.Exists (path)) {
			FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
			BinaryReader br = new BinaryReader(fs);
			var list = new System.Collections.Generic.List<byte>();
          	
			try{
              // Reads until EndOfStreamException, which is the loop's exit, and decoding happens
              // in that handler. Swapping the four-bit halves reverses itself: 0x4A becomes 0xA4,
              // and 0xA4 becomes 0x4A again.
              while(true)
              {
          				byte d = br.ReadByte();
          				byte b = d;
          				b <<= 4;
          				var c = d;
          				c >>= 4;
          				b = (byte)(b | c);
          				list.Add(b);
              }}catch(EndOfStreamException)
              {
        				string rawString = string.Empty;
        				foreach(var item in list)
                                              {rawString += (char)item; }
                byte[] bt = System.Convert.FromBase64String(rawString);
                string ori = System.Text.Encoding.Default.GetString(bt);
                dataBase = new JSONObject(ori);
            }
			br.Close();
		} else {
			dataBase = new JSONObject();
		}
	}
	
	public override void loadData(string dataKey)
	{
		
	}
	

	
	public override bool isLoaded(string dataKey)
	{
		return dataBase.HasField(dataKey);
		}
	
	public override string getData(string dataKey)
	{
		if (!isLoaded(dataKey)) {
			return string.Empty;
		}
		return dataBase[dataKey].ToString();
	}
	
	public  JSONObject getJsonData(string dataKey)
	{
		if (!isLoaded(dataKey)) {
			return null;
		}
		return dataBase[dataKey];
	}
	
	public override void autoSave() 
	{
	
	}
	
	public void saveData(string dataKey, JSONObject value)
	{
		if(dataBase.HasField(dataKey))
		{
			dataBase.SetField(dataKey,value);
		}
		else
		{
			dataBase.AddField(dataKey,value);
		}
		
		// The string overload ignores its arguments and rewrites the whole file.
		saveData(string.Empty,string.Empty);
	}
	
	
	public override void saveData(string dataKey, string dataValue) {
			
			string ori = dataBase.ToString();

			byte[] arrOri = System.Text.Encoding.Default.GetBytes(ori);
            string encoded = System.Convert.ToBase64String(arrOri);
            byte[] arr = System.Text.Encoding.ASCII.GetBytes(encoded);
			for(int i = 0; i < arr.Length; i++) {
				byte b = arr[i];
				b <<= 4;
				var c = arr[i];
				c >>= 4;
				arr[i] = (byte)(b | c);
			}
			FileStream fs = File.Create (path);
			fs.Write (arr, 0, arr.Length);
			fs.Close ();
		
	}

	
	private JSONObject dataBase;
}

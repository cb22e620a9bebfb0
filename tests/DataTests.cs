/*
 * Tests the data layer: the save stores FileDataSource and XmlDataSource, the lookups of the
 * JSON-backed CastingDataTable, the skill table of TPDataManager and the SQLiteManager singleton.
 * Each test first points Application.dataPath at a fresh folder through Fresh.Assets. CarsTable
 * builds its table by saving keys with FileDataSource and moving the save file into
 * StreamingAssets, so the table tests also rest on the save file's format.
 */
using System.IO;
using DataManager;
using UnityEngine;
using Xunit;

public class DataTests
{
	/// <summary>
	/// Makes an Empty folder inside the fresh Assets copy and makes it the data path, so the saves
	/// start with no file of their own.
	/// </summary>
	static string EmptyDataPath()
	{
		string dir = Fresh.Assets() + "/Empty";
		Directory.CreateDirectory(dir);
		Application.dataPath = dir;
		return dir;
	}

	[Fact]
	public void SaveStoresKeepValuesAcrossANewStart()
	{
		string dir = EmptyDataPath();
		var file = new FileDataSource();
		file.init();
		file.saveData("coin", new JSONObject(7));
		var xml = new XmlDataSource();
		xml.init();
		xml.saveData("name", "cat & <dog>");

		// New instances, with init called again, read what the first pair wrote, so the asserts
		// below check what was stored on disk rather than what was kept in memory.
		file = new FileDataSource();
		file.init();
		xml = new XmlDataSource();
		xml.init();
		// Nothing was ever saved under never, yet after loadData it is expected to count as loaded
		// and to read as an empty string.
		xml.loadData("name");
		xml.loadData("never");
		Assert.Equal(7, file.getJsonData("coin").n);
		Assert.Null(file.getJsonData("never"));
		Assert.Equal(string.Empty, file.getData("never"));
		// The key coin must not appear as plain text in SaveData.data, although its value still
		// reads back as 7.
		Assert.DoesNotContain("coin", File.ReadAllText(dir + "/SaveData.data"));
		Assert.Equal("cat & <dog>", xml.getData("name"));
		Assert.True(xml.isLoaded("never"));
		Assert.Equal(string.Empty, xml.getData("never"));
		// A plain DataSource is expected to report a key as loaded even though nothing was loaded.
		Assert.True(new DataSource().isLoaded("name"));
	}

	[Fact]
	public void OnIPhoneTheSaveFileGoesInDocuments()
	{
		string dir = EmptyDataPath();
		// Imitates an app bundle, where dataPath is dir/Quiz.app/Data. The save must land in the
		// Documents folder beside Quiz.app, two levels above dataPath, not in dataPath itself.
		Directory.CreateDirectory(dir + "/Quiz.app/Data");
		Application.dataPath = dir + "/Quiz.app/Data";
		Application.platform = RuntimePlatform.IPhonePlayer;
		Directory.CreateDirectory(dir + "/Documents");
		var file = new FileDataSource();
		file.init();
		file.saveData("coin", new JSONObject(7));
		Assert.True(File.Exists(dir + "/Documents/SaveData.data"));
	}

	/// <summary>
	/// Cars.data in StreamingAssets, written by FileDataSource.saveData: Color and Trim search
	/// together (Keys2 1), Seats alone (2), Key not at all (0); the second "a" row is a duplicate.
	/// </summary>
	static CastingDataTable CarsTable()
	{
		string dir = EmptyDataPath();
		var file = new FileDataSource();
		file.init();
		file.saveData("ColumnNames", new JSONObject("[\"Key\",\"Color\",\"Trim\",\"Seats\"]"));
		file.saveData("Keys2", new JSONObject("[0,1,1,2]"));
		file.saveData("Value", new JSONObject("[{\"Key\":\"a\",\"Color\":\"red\",\"Trim\":\"blue\",\"Seats\":2}," +
			"{\"Key\":\"b\",\"Color\":\"blue\",\"Trim\":\"red\",\"Seats\":4}," +
			"{\"Key\":\"c\",\"Color\":\"red\",\"Trim\":\"red\",\"Seats\":4}," +
			"{\"Key\":\"a\",\"Color\":\"green\",\"Trim\":\"green\",\"Seats\":9}]"));
		Directory.CreateDirectory(Application.streamingAssetsPath);
		// The save file becomes the table source, which loadTable reads from StreamingAssets by
		// the file name it is given.
		File.Move(dir + "/SaveData.data", Application.streamingAssetsPath + "/Cars.data");
		var table = new CastingDataTable();
		table.loadTable("Cars", "Cars.data");
		return table;
	}

	static JSONObject Key(string key)
	{
		return new JSONObject("\"" + key + "\"");
	}

	[Fact]
	public void LookupTableFindsRowsByKeyAndTheFirstRowOfAKeyWins()
	{
		var table = CarsTable();
		// There are four rows but the size is 3, because the duplicate key a counts once and the
		// earlier a row, the red one, is the row kept.
		Assert.Equal(3, table.size());
		Assert.Equal("red", table.findByKey(Key("a"))["Color"].str);
		Assert.Null(table.findByKey(Key("z")));
	}

	[Fact]
	public void LookupByValueSearchesAGroupsColumnsTogetherAndNeedsEveryValue()
	{
		var table = CarsTable();
		// Trim blue matches both b's Color and a's Trim, because Color and Trim share group 1, so
		// a value may sit in either column.
		Assert.Equal(new[] { Key("b"), Key("a") }, table.findByValue(new JSONObject("{\"Trim\":\"blue\"}")));
		// Adding Seats 4 leaves only b, because every given value must match and a has 2 seats.
		Assert.Equal(new[] { Key("b") }, table.findByValue(new JSONObject("{\"Trim\":\"blue\",\"Seats\":4}")));
		// Seats 9 belongs only to the dropped duplicate a row, so no row matches.
		Assert.Empty(table.findByValue(new JSONObject("{\"Seats\":9}")));
		// Key is in group 0, so it is never searched and gives no rows.
		Assert.Empty(table.findByValue(new JSONObject("{\"Key\":\"a\"}")));
	}

	[Fact]
	public void ClosestMatchIsTheRowMatchedByMostValues()
	{
		var table = CarsTable();
		// b matches blue through its Color and also Seats 4, which makes two values; a matches
		// only blue, through its Trim, and c matches only Seats 4.
		Assert.Equal(Key("b"), table.findLike(new JSONObject("{\"Color\":\"blue\",\"Seats\":4}")));
		// Key is not counted here: b matches red through Trim plus Seats 4, c matches red plus
		// Seats 4, and c is the one expected.
		Assert.Equal(Key("c"), table.findLike(new JSONObject("{\"Key\":\"b\",\"Color\":\"red\",\"Seats\":4}")));
		// When no value matches, the result is a JSON object of type NULL, not a C# null.
		Assert.Equal(JSONObject.Type.NULL, table.findLike(new JSONObject("{\"Color\":\"pink\"}")).type);
	}

	[Fact]
	public void SkillTableGivesValuesByCarAndSkillLevelAndAMissingOneLoadsNothing()
	{
		Fresh.Assets();
		var skills = TPDataManager.Instance;
		Assert.Equal(20, skills.GetSkillValue("C", 2));
		Assert.Equal(10, skills.GetSkillValue("C", 1));
		Assert.Equal(0, skills.GetSkillValue("B", 2));
		Assert.Equal(0, skills.GetSkillValue("A", 1));

		// A new manager that loads an absent table logs the not-found message, then gives 0 for
		// the pair that the shipped table gives as 10.
		var missing = new TPDataManager();
		Assert.Contains("DataTable/None not found!", Fresh.Log(() => missing.loadTpData("DataTable/None")));
		Assert.Equal(0, missing.GetSkillValue("C", 1));
	}

	[Fact]
	public void SQLiteManagerLivesOnItsObjectAndGivesOneConnectionPerName()
	{
		// After the engine is cleared, Instance is expected to return the SQLiteManager component
		// of the object created here.
		Host.Clear();
		var go = new GameObject("SQLiteManager");
		var manager = SQLiteManager.Instance;
		Assert.Same(go.GetComponent<SQLiteManager>(), manager);
		// The same name gives the same connection object every time, and different names give
		// different objects.
		Assert.Same(manager.GetSQLiteAsync("quiz"), manager.GetSQLiteAsync("quiz"));
		Assert.NotSame(manager.GetSQLiteAsync("quiz"), manager.GetSQLiteAsync("cars"));
	}
}

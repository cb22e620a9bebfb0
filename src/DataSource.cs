/*
 * Base for key-value save stores: each method does nothing by default, isLoaded reports true and
 * getData returns an empty string.
 */
using UnityEngine;

public class DataSource {
	public DataSource() {}
	
	public virtual void init() {}
	public virtual void loadData(string dataKey) {}
	public virtual bool isLoaded(string dataKey) { return true; }
	
	public virtual string getData(string dataKey) { return string.Empty; }
	public virtual void saveData(string dataKey, string dataValue) {}				
	
	public virtual void autoSave() { }
}

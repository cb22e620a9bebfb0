using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of objects, kept in the order they were added.
/// </summary>
public class ObjectTable : MonoBehaviour {

	private List<GameObject> objectList = new List<GameObject>();
	public float _ObjectWidth = 0;

	public void ADDObjects(GameObject o) {
		GameObjectUtil.AttachToRoot(gameObject.transform, o.transform);
		objectList.Add(o);
	}

	/// <summary>
	/// Centres the row on this object, _ObjectWidth apart, the first on the left.
	/// </summary>
	public void ProcessTable(Camera camera) {
		var offsetX = (objectList.Count - 1) / 2.0f * _ObjectWidth;
		for (int i = 0; i < objectList.Count; i++) {
			objectList[i].transform.localPosition = new Vector3(i * _ObjectWidth - offsetX, 0, 0);
		}
	}
}

using UnityEngine;

/// <summary>
/// Page dots of the level page list: the children of this object, one per page, placed there by
/// the ObjectTable beside it.
/// </summary>
public class Dots : MonoBehaviour {

	/// <summary>
	/// Marks the dot of the page at index and unmarks the others.
	/// </summary>
	public void MovePage(int index) {
		for (int i = 0; i < transform.childCount; i++) {
			var dot = transform.GetChild(i).GetComponent<StateSprite>();
			dot.CurrentState = (i == index) ? "Dot" : "Dot-inactive";
		}
	}
}

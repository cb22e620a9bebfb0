using UnityEngine;

/// <summary>
/// Builder of the level pages; LevelPageClip only holds a reference to it.
/// </summary>
public class LevelPageBuilderSvc : MonoBehaviour {
}

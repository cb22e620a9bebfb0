/*
 * Sets the layer of a transform and of all its descendants, recursing into children before setting
 * the transform itself.
 */
using UnityEngine;

public class RenderControl
{
	/// <summary>
	/// 设置对象的图层
	/// </summary>
	/// <param name="root"></param>
	/// <param name="layerID">图层编号</param>
    public static void SetObjectLayer(Transform root, int layerID)
    {
        for (int i = 0; i < root.GetChildCount(); i++)
        {
            Transform child = root.GetChild(i);
            SetObjectLayer(child, layerID);
        }

        root.gameObject.layer = layerID;
    }
}

/*
 * Transform helpers that destroy a node's children, search its subtree by name, and parent one
 * transform under another with the local transform reset.
 */
using UnityEngine;

public class GameObjectUtil
{
	/// <summary>
	/// 销毁图层所有的子对象
	/// </summary>
	/// <param name="root"></param>
    public static void DestoryAllChildren(Transform root)
    {
        // Object.Destroy is deferred until the end of the frame, so the child count does not
        // shrink during this loop and each index is visited.
        for (int i = 0; i < root.GetChildCount(); i++)
        {
            GameObject obj = root.GetChild(i).gameObject;
            Object.Destroy(obj);
        }
    }
	/// <summary>
	/// 查找对象
	/// </summary>
	/// <param name="root"></param>
	/// <param name="findName"></param>
	/// <returns></returns>
    public static GameObject Find(Transform root, string findName)
    {
        // Searches depth-first, checking a child's name before its subtree; root itself is never
        // compared, and the first match or null is returned.
        for (int i = 0; i < root.GetChildCount(); i++)
        {
            GameObject obj = root.GetChild(i).gameObject;

            if (obj.name == findName)
            {
                return obj;
            }

            GameObject subObj = GameObjectUtil.Find(obj.transform, findName);

            if (subObj != null)
            {
                return subObj;
            }
        }

        return null;
    }
	/// <summary>
	/// 附加一个Transform对象
	/// </summary>
	/// <param name="parent"></param>
	/// <param name="child"></param>
    public static void AttachToRoot(Transform parent, Transform child)
    {
        // Resetting after reparenting puts the child at the parent's origin with no rotation and
        // unit scale, whatever its old placement was.
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }
	
	
	/// <summary>
    /// 附加一个Transform对象
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="child"></param>
    public static void AttachToRoot(Transform parent, Transform child, Vector3 pos)
    {
        child.parent = parent;
        child.localPosition = pos;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }
}

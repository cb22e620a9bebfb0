/*
 * Collects a transform's direct children, in sibling order, into a new list; grandchildren are not
 * included, and a childless root yields an empty list.
 */
using System.Collections.Generic;
using UnityEngine;
public class ModelUtility
{
    public static List<Transform> getChildList(Transform root)
    {
        List<Transform> lstChild = new List<Transform>();

        for (int i = 0; i < root.childCount; i++)
        {
            Transform subChild = root.GetChild(i);
            lstChild.Add(subChild);
        }
        return lstChild;
    }
}

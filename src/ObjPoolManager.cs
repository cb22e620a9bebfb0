/*
 * Pools prefab instances by their Resources path. An instance in use is mapped to its path in
 * usePool. A released instance waits, inactive and unparented, in a per-path queue in unUsePool
 * until a create call for the same path dequeues and reactivates it. The constructor stores the
 * newest instance in mSingleInstance, which other code uses to reach the pool, so one must be
 * constructed before any such use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjPoolManager
{
    public static ObjPoolManager mSingleInstance = null;

    public ObjPoolManager()
    {
        mSingleInstance = this;
    }


    /// <summary>
    /// Maps each prefab path to a queue of inactive instances ready for reuse.
    /// </summary>
    Dictionary<string, Queue<GameObject>> unUsePool = new Dictionary<string, Queue<GameObject>>();

    Dictionary<GameObject, string> usePool = new Dictionary<GameObject, string>();

    public GameObject CreateEmptyGameObject(Transform root, string objName)
    {
        GameObject newObj = new GameObject(objName);
        newObj.transform.parent = root;
        newObj.transform.localPosition = Vector3.zero;
        newObj.transform.localRotation = Quaternion.identity;
        newObj.transform.localScale = Vector3.one;
        // Only the new object itself takes the root's layer, and a null root throws here.
        newObj.layer = root.gameObject.layer;

        return newObj;
    }


    //游戏对象虽然没有删除，但是这两个队列就在usePool里面取消他了
    public void RemoveObject(GameObject obj)
    {
        // A tracked object is deactivated, detached and queued for reuse under its prefab path;
        // anything else is destroyed and a full garbage collection is run.
        if (usePool.ContainsKey(obj))
        {
            string objName = usePool[obj];

            if (!unUsePool.ContainsKey(objName))
            {
                unUsePool.Add(objName, new Queue<GameObject>());
            }

            unUsePool[objName].Enqueue(obj);
            usePool.Remove(obj);

            obj.SetActive(false);
            obj.transform.parent = null;
        }
        else
        {
            Object.Destroy(obj);
            System.GC.Collect();
        }
    }

    private GameObject CreateObject(string prefabName)
    {
        // The prefab is loaded on every call, and a missing path returns null before the pool is
        // touched.
        GameObject prefab = Resources.Load(prefabName) as GameObject;

        if (prefab == null)
        {
            return null;
        }

        if (!unUsePool.ContainsKey(prefabName))
        {
            unUsePool.Add(prefabName, new Queue<GameObject>());
        }

        Queue<GameObject> unUseQueue = unUsePool[prefabName];

        // An empty queue gets a fresh instance, so the dequeue below always yields an object.
        if (unUseQueue.Count == 0)
        {
            GameObject newObj = Object.Instantiate(prefab) as GameObject;
            unUseQueue.Enqueue(newObj);
        }

        GameObject obj = unUseQueue.Dequeue();
        usePool.Add(obj, prefabName);
        obj.SetActive(true);

        return obj;
    }

    public GameObject CreateGameObjectFromPrefab(Transform root, string objName, string prefabName)
    {
        GameObject obj = CreateObject(prefabName);
        if (obj == null)
        {
            return null;
        }

        // An empty name keeps the instance's current name, which for a reused object is whatever
        // it was last given.
        if (objName != string.Empty)
        {
            obj.name = objName;
        }

        obj.transform.parent = root;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;

        // Every node of the object is moved to the root's layer.
        RenderControl.SetObjectLayer(obj.transform, root.gameObject.layer);
        return obj;
    }

    public GameObject ReUseGameObject(GameObject oldGameObj,Transform root, string objName, string prefabName)
    {
        if (oldGameObj != null)
        {
            // The old object is kept only if it is in use and came from the same prefab path, and
            // objName is then not applied. Otherwise it is released or destroyed and a new
            // instance is made.
            if (usePool.ContainsKey(oldGameObj))
            {
                string oldObjName = usePool[oldGameObj];
                if (oldObjName.Equals(prefabName))
                {
                    if (oldGameObj.transform.parent == root)
                    {
                        oldGameObj.transform.localPosition = Vector3.zero;
                        oldGameObj.transform.localRotation = Quaternion.identity;
                        oldGameObj.transform.localScale = Vector3.one;

                        return oldGameObj;
                    }
                    else
                    {
                        oldGameObj.transform.parent = root;
                        oldGameObj.transform.localPosition = Vector3.zero;
                        oldGameObj.transform.localRotation = Quaternion.identity;
                        oldGameObj.transform.localScale = Vector3.one;
                        return oldGameObj;
                    }
                }
            }
            RemoveObject(oldGameObj);
        }

        return CreateGameObjectFromPrefab(root, objName, prefabName);

       
    }

    public GameObject CreateGameObjectFromPrefab(Transform root, string objName, string prefabName, Vector3 pos, Quaternion rota, Vector3 scale)
    {
        GameObject obj = CreateObject(prefabName);
        if (obj == null)
        {
            return null;
        }

        if (objName != string.Empty)
        {
            obj.name = objName;
        }

        obj.transform.parent = root;
        obj.transform.localPosition = pos;
        obj.transform.localRotation = rota;
        obj.transform.localScale = scale;

        RenderControl.SetObjectLayer(obj.transform, root.gameObject.layer);
        return obj;
    }

     

    //仅仅创建对象，当对象不需重新设置，则不启动Start函数
    public GameObject CreateGameObjectFromPrefabMeta(Transform root, string objName, string prefabName)
    {
        GameObject obj = CreateObject(prefabName);
        if (obj == null)
        {
            return null;
        }

        if (objName != string.Empty)
        {
            obj.name = objName;
        }

        // Only the parent and position are set, so rotation and scale stay as the instance had
        // them, including values left from an earlier use.
        obj.transform.parent = root;
        obj.transform.localPosition = Vector3.zero;

        RenderControl.SetObjectLayer(obj.transform, root.gameObject.layer);
        return obj;
    }

    public void Update()
    {

    }
}

/*
 * Shows one named child object at a time. The map from name to object is built from StateObjs on
 * the first Update that finds it empty. Setting CurrentState activates the object whose name
 * matches and deactivates the rest. A state set before the map exists is only stored, then applied
 * once the map is filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateSprite : MonoBehaviour
{
    public GameObject[] StateObjs; // Objs
    public UILabel label;

    void Start()
    {
    }

    string currentState;

    public string CurrentState
    {
        get { return currentState; }
        set
        {
            currentState = value;
            foreach (var data in states)
            {
                if (data.Key == currentState)
                {
                    NGUITools.SetActive(data.Value, true);
                }
                else
                {
                    NGUITools.SetActive(data.Value, false);
                }
            }
        }
    }

    Dictionary<string, GameObject> states = new Dictionary<string, GameObject>();

    public Dictionary<string, GameObject>.KeyCollection StateNameList
    {
        get { return states.Keys; }
    }

    // Update is called once per frame
    void Update()
    {
        if (states.Count == 0)
        {
            foreach (var go in StateObjs)
            {
                // Two objects with the same name make Add throw.
                states.Add(go.name, go);
            }

            if (currentState != null)
            {
                CurrentState = currentState;
            }
        }
    }
}

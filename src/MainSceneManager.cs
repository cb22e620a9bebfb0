/*
 * Creates the object pool at start; its constructor publishes the shared instance.
 */
using UnityEngine;

public class MainSceneManager : MonoBehaviour
{
    void Start()
    {
        new ObjPoolManager();
    }

    void Update()
    {
    }
}

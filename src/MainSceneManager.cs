using UnityEngine;

public class MainSceneManager : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}

/*
 * Counts down LifeTime seconds and then hands the object back to the pool. It resets the countdown
 * first, so a reused instance starts with its full life.
 */
using UnityEngine;

public class SelfDestoryObj : MonoBehaviour
{
    public float CurrentLiftTime;

    public float LifeTime = 20.0f;

    public enum ObjType
    {
        ByTime = 0,
        ByFlag = 1
    }

    /// <summary>
    /// This field is private and never assigned in this class, so it stays ByTime; a ByFlag object
    /// would never count down.
    /// </summary>
    ObjType objType;

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        CurrentLiftTime = LifeTime;
    }

    void Reset()
    {
        CurrentLiftTime = LifeTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (objType == ObjType.ByTime)
        {
            if (CurrentLiftTime > 0.0f)
            {
                CurrentLiftTime -= Time.deltaTime;
            }
            else
            {
                Reset();
                ObjPoolManager.mSingleInstance.RemoveObject(gameObject);
            }
        }
    }
}

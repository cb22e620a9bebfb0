using UnityEngine;
using System.Collections.Generic;

public class Boundary
{
    public Vector2 min;
    public Vector2 max;
}

public class Joystick : MonoBehaviour
{
    
    /// <summary>
    /// These fields are not read anywhere.
    /// </summary>
    private static List<Joystick> joysticks = new List<Joystick>(); // A list of active joysticks
    private static bool enumeratedJoysticks = false;
    private static float tapTimeDelta = 0.3f; // Time allowed between taps

    public Rect touchZone;
    public bool normalize; // Normalize output after the dead-zone?
    public Vector2 deadZone = Vector2.zero; // Control when position is output
    
    void Start()
    {
    }
 
	void Update()
    {
    }
}

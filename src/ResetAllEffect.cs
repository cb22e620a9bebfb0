/*
 * Restarts effects. ToggleActivety calls Play on the particle system of a transform and of every
 * descendant, children first. A 50-pixel-high Reset button drawn in OnGUI runs it over this
 * object's own hierarchy.
 */
using UnityEngine;

public class ResetAllEffect : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
    public static void ToggleActivety(Transform obj)
    {
        for (int i = 0; i < obj.GetChildCount(); i++)
        {
            ToggleActivety(obj.GetChild(i));
        }
        ParticleSystem p = (ParticleSystem)obj.gameObject.GetComponent(typeof(ParticleSystem));
        if (p != null)
        {
            p.Play();
        }

    }
	

void OnGUI()
{
    if (GUILayout.Button("Reset", GUILayout.Height(50))) 
    {
        

        ToggleActivety(gameObject.transform);
    }
}
}

using UnityEngine;


public class ClickCallFun : MonoBehaviour
{
	
	public MonoBehaviour Function;
	
	public string FunctionName;
	
	public Camera camera;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Fires once per click, in the frame the button goes down. Only the first collider hit
        // by the ray counts, so an object in front blocks this one.
        if (Input.GetMouseButtonDown(0))
        {

            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    // Invoke with zero delay calls the named method by reflection; an unknown name
                    // only logs a warning.
                    Function.Invoke(FunctionName, 0);
                }
            }
        }
	}
	
	
	
}

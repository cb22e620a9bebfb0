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
        // Fires on every frame the button is held, not once per click. Only the first collider hit
        // by the ray counts, so an object in front blocks this one.
        if (Input.GetMouseButton(0))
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

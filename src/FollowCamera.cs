using UnityEngine;

public class FollowCamera : MonoBehaviour
{
	
	public float height;
	
	public float distance;
	
	public Transform obj;
	
	public Vector3 lookAtHeight = Vector3.zero;
	
	// Use this for initialization
	void Start ()
	{
	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		 
		// Sits distance units toward negative x and height units above the target, ignoring the
		// target's facing, then looks at the target plus lookAtHeight.
		Vector3 pos = obj.localPosition;
		
		pos.x += -1 * distance;
		pos.y += height;
		
	 
		gameObject.transform.localPosition = pos;
		
		
		gameObject.transform.LookAt(obj.position + lookAtHeight);
	}
}

using UnityEngine;

public class CharctarContorl : MonoBehaviour
{
	Vector3 prevPos;
	
	public Vector3 pos = new Vector3(0,0,2);
	
	bool inChangeRode = false;
	
	public float speed = 0.1f;
	
	public float currentSpeed = 0.1f;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!inChangeRode)
		{
			if(Input.GetMouseButtonDown(0))
			{
				prevPos = Input.mousePosition;
			}
			if(Input.GetMouseButtonUp(0))
			{
				Vector3 v = Input.mousePosition - prevPos;
				
				v.y = 0;
				
				// Gives the sign of the swipe along x, from press to release, ±1; 1 for no
				// move along x.
				float s = Mathf.Sign(v.x);			
				
				inChangeRode = true;
				currentSpeed = 0.1f * s;
			}
		}
		else if(inChangeRode)
		{
			// Movement stops once z passes ±2.1 and snaps to ±2, so the object settles on one of
			// two lanes.
			if(pos.z > 2.1f)
			{
				inChangeRode = false;
				pos.z = 2;
			}
			else if(pos.z < -2.1f)
			{
				inChangeRode = false;
				pos.z = -2f;
			}
			else
			{
				pos.z +=currentSpeed;
			} 
			
			transform.position = pos;
		}
	}
}

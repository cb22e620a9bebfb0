/*
 * Orbits the "Main Camera" object around a target using a yaw angle x, a pitch angle y and a
 * distance, each clamped to a configurable range. Every frame, Update reads the mouse: the scroll
 * wheel zooms, and dragging with the left button changes the angles. The last nonzero drag
 * velocity is kept and keeps turning the camera after release, shrinking each frame. TouchMove
 * does the actual placement, and CarMove turns the target itself.
 */
using UnityEngine;

public class ShowCarCamera : MonoBehaviour
{
		public float xSpeed = 1f;
		public float x = 180f;
		public float minX = 220f;
		public float maxX = 320f;
		public float ySpeed = 1f;
		public float lookAtHigh = 0.3f;
		public float lookAtBegin = 0.3f;
		public float lookAtEnd = 0.6f;
		public float yEnd = 50f;
		public float startDistance = 2f;
		public float distanceBegin = 0.9f;
		public float distanceEnd = 5f;
		public Transform target;
		public float y;
		public float yBegin;
		public float distance;
		public float xDelay = 0.92f;
		public float yDelay = 0.92f;
		Vector3 prevPos;
		float touchDistance = -100f;
		float oldXV;
		float oldYV;
		Vector3 currentLookAtPos = Vector3.zero;
		private bool isShowMain = true;
		GameObject cameraObj;

		void Start ()
		{
				cameraObj = GameObject.Find ("Main Camera");
				reset ();
	}
		
		public void reset ()
		{
				// Centres each value in its range; with the defaults, x becomes (220+320)/2 = 270
				// and distance becomes (0.9+5)/2 = 2.95.
				x = (minX + maxX) / 2f;
				y = (yBegin + yEnd) / 2f;
				distance = (distanceBegin + distanceEnd) / 2f;
				TouchMove (x, y);
		}

		void Update ()
		{
				mouseControl ();
		}

	private void mouseControl ()
		{
				float scrollW = Input.GetAxis ("Mouse ScrollWheel");
				float scrollSqr = scrollW * scrollW;

				// Squaring ignores tiny wheel noise, so only a magnitude above about 0.0316 zooms;
				// a positive scroll lowers the distance and moves the camera closer.
				if (scrollSqr > 0.001) {
						distance -= scrollW;
						distance = Mathf.Clamp (distance, distanceBegin, distanceEnd);
						TouchMove (x, y);
				}

				if (Input.GetMouseButton (0)) {
						float xv = Input.GetAxis ("Mouse X");
						x += xv * xSpeed;
						x = Mathf.Clamp (x, minX, maxX);
		
						float yv = Input.GetAxis ("Mouse Y");
						// Only nonzero motion is stored, so pausing while the button is held keeps
						// the last velocity for the glide after release.
						if (Mathf.Abs(xv) > 0.001f || Mathf.Abs(yv) > 0.001f)
						{
							oldXV = xv;
							oldYV = yv;
						}
						y += yv * ySpeed;
						y = Mathf.Clamp (y, yBegin, yEnd);
						TouchMove (x, y);

				} else {
						// After release, the stored velocity keeps orbiting and is multiplied by
						// xDelay and yDelay each frame; at 0.92, a velocity of 1 drops under 0.001
						// after about 83 frames.
						if (Mathf.Abs (oldXV) > 0.001f || Mathf.Abs (oldYV) > 0.001f) {
								float xv = oldXV;
								x += xv * xSpeed;
								x = Mathf.Clamp (x, minX, maxX);
				
								float yv = oldYV;
								oldXV *= xDelay;
								oldYV *= yDelay;
								y += yv;
								y = Mathf.Clamp (y, yBegin, yEnd);
								TouchMove (x, y);
						}
				}
	}

	private void touchControl ()
		{
				// One finger drags by its pixel delta; yaw is scaled by xSpeed times 0.001, and
				// pitch by 0.1.
				if (Input.touchCount == 1) {
						Vector3 touchPos = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0f);
						oldXV = 0f;
						oldYV = 0f;
						Vector2 delta = Input.GetTouch (0).deltaPosition;
						float xv = delta.x;
						float yv = delta.y;
						if (prevPos != touchPos) {
								x += xv * xSpeed * 0.001f;
								x = Mathf.Clamp (x, minX, maxX);
								oldXV = xv;
								oldYV = yv;
								y += yv * 0.1f;
								y = Mathf.Clamp (y, yBegin, yEnd);
								TouchMove (x, y);
						}
				} else {
						float xSqr = oldXV * oldXV;
						float ySqr = oldYV * oldYV;
						if (xSqr > 0.001f || ySqr > 0.001f) {
								float xv = oldXV;
								x += xv * xSpeed * 0.001f;
								x = Mathf.Clamp (x, minX, maxX);

								float yv = oldYV;
								oldXV *= xDelay;
								oldYV *= yDelay;
								y += yv;
								y = Mathf.Clamp (y, yBegin, yEnd);
								TouchMove (x, y);
						}
				}
	}

	public void TouchMove(float x,float y)
	{
		// The offset (0, lookAtHigh, -distance) is rotated by pitch y and yaw x and added to the
		// target's position, so the camera sits distance away behind the target and looks at a
		// point lookAtHigh above it.
		Quaternion rotation = Quaternion.Euler(y, x, 0);
		
		Vector3 dir = new Vector3 (0,lookAtHigh,-distance);
		Vector3 position = rotation * dir + target.position;
		cameraObj.transform.position = position;
		Camera cameraComponent = cameraObj.GetComponent<Camera>();
		
		cameraComponent.transform.LookAt (target.transform.position + new Vector3(0,lookAtHigh,0));

	}
	public void CarMove(float x)
	{
		Quaternion rotation = Quaternion.Euler(0,x,0);
		target.rotation = rotation;
	}
	/// <summary>
	/// Shifts by one full turn only when the angle is outside ±360, then clamps it to [min, max].
	/// </summary>
	static float ClampAngle (float angle , float min , float max){
	if(angle < -360)
		angle += 360;
	if(angle > 360)
		angle -= 360;
	return Mathf.Clamp(angle,min,max);
}		
}

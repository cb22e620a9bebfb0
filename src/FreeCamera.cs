/*
 * Keeps the camera at a fixed offset from a target each frame. It takes the target's local
 * position, moves it by minus distance on x and plus height on y, then turns the camera toward the
 * target's world position plus lookAtHeight.
 */
using UnityEngine;

public class FreeCamera : MonoBehaviour {
    public float height;

    public float distance;

    public float speedX = 0.01f;

    public float maxEularX = 180;
    public float eularX;
    public float minY;
    public float maxY = 5;

    public float heightY = 3;

    public float speedY = 0.01f;

    public Transform obj;

    public Vector3 lookAtHeight = Vector3.zero;

    // Use this for initialization

    void Start()
    {
    }

    void UseMouse()
    {
        if (Input.GetMouseButtonDown(0))
        {
            float mouseX = Input.GetAxis("MouseX");
            float mouseY = Input.GetAxis("MouseY");
            // These are scaled mouse-axis values, read only in the frame the left button goes
            // down.
            eularX = speedX * mouseX ;
            heightY = speedY * mouseY ;
        }
    }

	// Update is called once per frame
	void Update () {

        Vector3 pos = obj.localPosition;

        pos.x += -1 * distance;
        pos.y += height;


        gameObject.transform.localPosition = pos;


        gameObject.transform.LookAt(obj.position + lookAtHeight);
	}
}

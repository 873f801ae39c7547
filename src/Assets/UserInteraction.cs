/*
 * Tracks whether the mouse button is held on this object's collider, and while dragging records
 * the cursor's world position for PhysicsEngine to read.
 */
using UnityEngine;

public class UserInteraction : MonoBehaviour {

    public Vector3 cursorPosition;
    public bool mousePressed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDrag()
    {
        // z comes from the camera; PhysicsEngine zeroes it in the force.
        cursorPosition  = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        print("Cursor is at : " + cursorPosition);
    }
    void OnMouseUp()
    {
        print("Mouse Up");
        mousePressed = false;
    }
    void OnMouseDown()
    {
        print("Mouse Down");
        mousePressed = true;
 
    }
}

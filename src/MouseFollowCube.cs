/*
 * While GunScript.MyVars.CanAim is set, moves the object's x to the cursor's x.
 */
using UnityEngine;

public class MouseFollowCube : MonoBehaviour {
    Vector3 mousePosition;

	// Use this for initialization
	void Start () {	
	}

	// Update is called once per frame
	void Update () {
	    if (GunScript.MyVars.CanAim)
	       {
		        mousePosition = Input.mousePosition;
                // Unprojects the cursor 10 units in front of the camera. Only x is used, so y and
                // z stay where they were.
                mousePosition.z = 10;
                Vector3 cursorPos = Camera.main.ScreenToWorldPoint(mousePosition);
                transform.position = new Vector3(cursorPos.x, transform.position.y, transform.position.z);    
	       }
        
        
	}
}

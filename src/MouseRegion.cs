/*
 * Turns aiming on, with the cursor texture from Projectille.MyVars, while the pointer is over this
 * object. It turns aiming off and restores the default cursor when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseRegion : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	public GameObject StartGameScripts;
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		GunScript.MyVars.CanAim = true;
		Cursor.SetCursor(Projectille.MyVars.cursorTexture, Projectille.MyVars.hotSpot, Projectille.MyVars.cursorMode);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		GunScript.MyVars.CanAim = false;
		Cursor.SetCursor(null, Projectille.MyVars.hotSpot, Projectille.MyVars.cursorMode);
		
	}

	/// <summary>
	/// Repeats the exit steps, so aiming can't stay on if the object is disabled while the pointer
	/// is over it.
	/// </summary>
	public void OnDisable (){
	   
		GunScript.MyVars.CanAim = false;
		Cursor.SetCursor(null, Projectille.MyVars.hotSpot, Projectille.MyVars.cursorMode);
	}



}

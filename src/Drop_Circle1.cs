/*
 * Runs the same hover check as Drop_Circle. While the mouse is over it and a rope end is being
 * dragged, it sets the end's IsCorrect by comparing the two types.
 */
using UnityEngine;

public class Drop_Circle1 : MonoBehaviour
{
    public static Drop_Circle1 MyVars;
    /// <summary>
    /// This flag is kept per instance here, unlike the static flag in Drop_Circle.
    /// </summary>
    public bool OutOfDrop = true;
    public static GameObject dropArea;

    public Drag_rope.Name typeOfItem;


    public void OnMouseOver()
    {

        OutOfDrop = false;


        // It judges only while a drag is active, so hovering without a drag leaves IsCorrect as it
        // was.
        if (Drag_rope.draggedItem != null && Drag_rope.draggedItem.GetComponent<Drag_rope>().IsDragging)
        {
            if (typeOfItem == Drag_rope.draggedItem.GetComponent<Drag_rope>().typeOfItem)
            {
                Drag_rope.draggedItem.GetComponent<Drag_rope>().IsCorrect = true;
            }

            else if (typeOfItem != Drag_rope.draggedItem.GetComponent<Drag_rope>().typeOfItem)
            {
                Drag_rope.draggedItem.GetComponent<Drag_rope>().IsCorrect = false;
            }
        }

    }

    public void OnMouseExit()
    {
        OutOfDrop = true;
    }

    void Awake()
    {
        dropArea = gameObject;
        MyVars = this;
        
    }




}

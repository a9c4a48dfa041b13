/*
 * Marks a drop target for rope ends. While the mouse is over it, it clears the static OutOfDrop
 * flag. If a rope end is being dragged, it also sets that end's IsCorrect to whether the end's
 * type matches this circle's.
 */
using UnityEngine;

public class Drop_Circle : MonoBehaviour
{
    public static Drop_Circle MyVars;

    public static bool OutOfDrop = true;

    public static GameObject dropArea;

    public Drag_rope.Name typeOfItem;


    public void OnMouseOver()
    {

        OutOfDrop = false;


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
        // The flag is static, so leaving any circle marks the pointer as outside every one of
        // them.
        OutOfDrop = true;
    }

    void Awake()
    {
        dropArea = gameObject;
        MyVars = this;

    }

   


}

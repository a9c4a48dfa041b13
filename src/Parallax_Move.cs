/*
 * Slides its own object 3 units left on local X over 5.5 seconds, linearly, each time
 * Parallax_MoveX is called. Awake registers the instance in the static MyVars.
 */
using UnityEngine;
using DG.Tweening;

/* Parallax_Move */
/*********************************/
public class Parallax_Move : MonoBehaviour
{
    public static Parallax_Move MyVars;

    public GameObject Parallax_middle;
    public Vector3 Parallax_new;

    public void Parallax_MoveX()
    {
        // Reads the current position each call, so repeated calls add up: 0, then -3, then -6.
        Parallax_new = Parallax_middle.transform.localPosition;
        Parallax_middle.transform.DOLocalMoveX(Parallax_new.x - 3.0f, 5.5f).SetEase(Ease.Linear);
    }

    private void Awake()
    {
        MyVars = this;

        Parallax_middle = this.gameObject;
        Parallax_new = this.transform.position;
        Parallax_middle.transform.position = Parallax_new;
    }
}

/*
 * Dismisses a hint mask either at once or after 4 s with the cursor hidden, enabling RopeCutter in
 * both cases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mask_script : MonoBehaviour
{
    public GameObject RopeCut;
    public void ShowMask(bool showInfo)
    {
        if (showInfo == false)
        {
            Cursor.visible = false;
            StartCoroutine(HintDelay());
        }
        else
        {
            // Enabling RopeCut after Destroy still runs, because Unity removes the object only at
            // the end of the frame.
            Destroy(gameObject);
            RopeCut.GetComponent<RopeCutter>().enabled = true;
        }

        IEnumerator HintDelay()
        {
            yield return new WaitForSeconds(4f);
            RopeCut.GetComponent<RopeCutter>().enabled = true;
            Cursor.visible = true;
            Destroy(gameObject);
        }
    }
}

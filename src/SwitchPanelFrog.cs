/*
 * Clicking a knob rebuilds the questions for that knob's index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using lib;





public class SwitchPanelFrog : SwitchPanel
{
    protected override void OnKnobClick(GameObject obj)
    {
        base.OnKnobClick(obj);

        GameManager_Rope.MyVars.ConstructQnA(Knobs.IndexOf(obj));
    }









}

/*
 * Extends DragDrop so that activity completion and restart drive GameManager_DD's water and plant
 * visuals.
 */
using lib;
using UnityEngine;


public class Pipes_link : DragDrop
{
    public override void Start()
    {
        base.Start();
        // A completed activity shows its finished state directly: full bars, the plant animation
        // at normalized time 1, and the particle object on.
        if (activityData.isCompleted)
        {
            foreach (var water in GameManager_DD.MyVars.FillWater)
            {
                water.fillAmount = 1;
            }

            GameManager_DD.MyVars.Plant.GetComponent<Animator>().Play("Plant_anim",0,1);
            GameManager_DD.MyVars.WaterParticle.gameObject.SetActive(true);
        }
    }

    protected override void OnCorrect(CorrectEvent e)
    {
        base.OnCorrect(e);
        
        // The completion sequence plays only when base.OnCorrect leaves the activity marked
        // completed.
        if (activityData.isCompleted)
        {
            GameManager_DD.MyVars.TweenComplete();
        }
    }

    public override void OnRestart(RestartEvent e)
    {
        base.OnRestart(e);
        // Base restart runs first, then the shared water and plant visuals are reset.
        GameManager_DD.MyVars.OnRestart();
    }
}

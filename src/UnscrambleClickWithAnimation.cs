/*
 * After the base correct-answer handling of the unscramble activity, also plays a named animator
 * state.
 */
using UnityEngine;
using lib;
using DG.Tweening;

public class UnscrambleClickWithAnimation : UnscrambleClick
{
    public Animator animator;
    public string animationName;

    protected override void OnCorrect(CorrectEvent e)
    {
        base.OnCorrect(e);

        animator.Play(animationName);
    }
}

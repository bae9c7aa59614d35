using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a character's animations. Each state is tagged with its animation's name; Attack and Cast
/// go on to a second state tagged TwoPart.
/// </summary>
public class CharacterAnimation : MonoBehaviour
{
    public enum AnimationExitEvent { None, OnFinished, OnNoTransitionOrFullyFinished, OnTwoPartAnimationFinished }

    public const string TwoPart = "TwoPart";

    [SerializeField] private Animator animator;

    /// <summary>
    /// The callback of each state, by its tag hash; AnimationBehaviour calls it.
    /// </summary>
    public Dictionary<int, Action<AnimationExitEvent>> OnAnimationFinished = new Dictionary<int, Action<AnimationExitEvent>>();

    public void Play(string state)
    {
        animator.Play(state);
    }

    public void Run(float speed)
    {
        animator.SetFloat("Speed", speed);
    }

    public void Turn(bool left, bool on)
    {
        animator.SetBool(left ? "TurnLeft" : "TurnRight", on);
    }

    /// <summary>
    /// Drops the callbacks and goes back to Idle.
    /// </summary>
    public void StopPlayingAnimation()
    {
        OnAnimationFinished.Clear();
        animator.Play("Idle");
    }
}

/*
 * Drives the building blocks below the commands directly: the IK look-at and left-hand goals, a
 * curve wrapper, the animation exit events and the SucceedOn composite. It also runs the
 * experience manager on a script whose stdout lines become commands and whose stdin receives the
 * answers. The script's stderr reaches Console.Error prefixed with "Error: ".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Camelot;
using Camelot.Actions;
using Camelot.Entities;
using UnityEngine;
using Xunit;
using AnimationExitEvent = CharacterAnimation.AnimationExitEvent;

/// <summary>
/// The components and building blocks that the commands call, and the experience manager's channel.
/// </summary>
public class ComponentTests
{
    readonly Character bob;

    public ComponentTests()
    {
        Game.Start();
        bob = Game.Find("Bob").Character();
    }

    [Fact]
    public void CharacterIKEasesTheLookAndPlacesTheLeftHand()
    {
        var ik = bob.GetComponent<CharacterIK>();
        var animator = bob.GetComponent<Animator>();
        var alice = Game.Find("Alice").transform;
        ik.LookAt(alice);
        // The look-at weight eases in: between 0.2 and 0.5 after 30 frames, 0.7 after 75, and back
        // to 0 75 frames after LookAt(null).
        Game.Run(30);
        Assert.InRange(animator.LookAtWeight, 0.2f, 0.5f);
        Game.Run(45);
        Assert.Equal(0.7f, animator.LookAtWeight, 3);
        Assert.Equal(alice.position, animator.LookAtPosition);
        ik.LookAt(null);
        Game.Run(75);
        Assert.Equal(0f, animator.LookAtWeight, 3);

        var target = new GameObject("Target").transform;
        target.position = new Vector3(1f, 2f, 3f);
        ik.SetLeftHand(target);
        Game.Run(1);
        Assert.Equal(target.position, animator.GetIKPosition(AvatarIKGoal.LeftHand));
    }

    [Fact]
    public void AnimationCurveInstanceEvaluatesItsCurve()
    {
        var instance = new GameObject("Curve").AddComponent<AnimationCurveInstance>();
        // The curve field is private and set by reflection. Keys (0, 0) and (1, 2) with tangents
        // of 2 make a straight line of slope 2, so 0.5 gives 1. A time of 3 lies past the last key
        // and gives its value, 2.
        typeof(AnimationCurveInstance).GetField("curve", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(instance, new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 2f, 2f, 2f)));
        Assert.Equal(1f, instance.Evaluate(0.5f), 3);
        Assert.Equal(2f, instance.Evaluate(3f), 3);
    }

    [Fact]
    public void AnimationBehaviourReportsTheEndOncePerTransitionAndTheExit()
    {
        var events = new List<AnimationExitEvent>();
        bob.Animate(Character.Animations.Attack, events.Add);
        // Over 120 frames the attack reports OnFinished, then OnNoTransitionOrFullyFinished, then
        // OnTwoPartAnimationFinished, each once.
        Game.Run(120);
        Assert.Equal(new[] { AnimationExitEvent.OnFinished, AnimationExitEvent.OnNoTransitionOrFullyFinished, AnimationExitEvent.OnTwoPartAnimationFinished }, events);
    }

    [Fact]
    public void SucceedOnEndsTheOptionalActionWhenTheFurnitureHasOpened()
    {
        var dance = new Animate("Bob", Character.Animations.MDance);
        var action = new SucceedOn(new FurnitureAnimation("Chest"), dance);
        action.root = action;
        action.Start();
        var start = Time.time;
        // Update and one frame alternate until the composite leaves Running. It succeeds after 1
        // to 1.1 seconds, once the chest has opened, leaving the dance Running; one frame later
        // Bob's animator is back in Idle.
        while (action.Status == Status.Running)
        {
            action.Update();
            Game.Run(1);
        }
        Assert.Equal(Status.Succeeded, action.Status);
        Assert.InRange(Time.time - start, 1f, 1.1f);
        Assert.Equal(Status.Running, dance.Status);
        Game.Run(1);
        Assert.True(bob.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }

    [Fact]
    public void TheExperienceManagerDrivesTheGameAndItsErrorsReachTheLog()
    {
        var script = Path.GetTempFileName();
        File.WriteAllText(script, "echo 'start Clap(Bob)'\nread answer\necho \"heard $answer\" >&2\n");
        var log = new StringWriter();
        var error = Console.Error;
        // Console.Error is swapped for a synchronised writer, so the script's stderr, relayed with
        // an "Error: " prefix, can be read here.
        Console.SetError(TextWriter.Synchronized(log));
        ExperienceManager.commandLine = new[] { "-em_path", script };
        try
        {
            Game.Start();
            var manager = UnityEngine.Object.FindObjectOfType<ExperienceManager>();
            var deadline = DateTime.Now.AddSeconds(20);
            // Frames are stepped until the relayed answer and the interruption message both
            // appear, or 20 seconds of wall time pass. The script ends after one exchange, which
            // interrupts the channel.
            while (!(log.ToString().Contains("Error: heard succeeded Clap(Bob)") && log.ToString().Contains("interrupted")) && DateTime.Now < deadline)
            {
                Game.Run(1);
                Thread.Sleep(1);
            }
            Assert.True(manager.Finished);
            Assert.Contains("Error: heard succeeded Clap(Bob)", log.ToString());
            Assert.Contains("Error: The communication with the experience manager was interrupted.", log.ToString());
        }
        finally
        {
            // Puts back stderr, the command line and the loading stage, and deletes the script.
            Console.SetError(error);
            ExperienceManager.commandLine = new string[0];
            LoadingManager.stage = 0;
            File.Delete(script);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Camelot.Api;
using Camelot.Controls;
using Camelot.Entities;
using UnityEngine;

/// <summary>
/// The example scene as the program joins it: lines typed into the in-game console reach its
/// ExperienceManager, and frames run without sleeping.
/// </summary>
static class Game
{
    static readonly List<string> answers = new List<string>();

    /// <summary>
    /// What the frames showed: "Bob 123" for each animator state hash, "Bob ATTACK2" for each
    /// sound, "Bob root" while root motion is on, "Camera blend" while the camera blends.
    /// </summary>
    static readonly HashSet<string> seen = new HashSet<string>();

    static Game()
    {
        InGameConsole.Display += line =>
        {
            lock (answers)
            {
                answers.Add(line);
            }
        };
    }

    /// <summary>
    /// Builds the example scene anew.
    /// </summary>
    public static void Start()
    {
        foreach (var transform in Object.FindObjectsOfType<Transform>().Where(z => z.parent == null))
        {
            Object.Destroy(transform.gameObject);
        }
        Frame.Run();
        ExampleScene.Build();
        Frame.Run();
        seen.Clear();
    }

    public static GameObject Find(string name) => Place.Find(name);

    /// <summary>
    /// Types the lines into the console and runs frames until each has its answer.
    /// </summary>
    public static List<string> Send(params string[] lines)
    {
        Type(lines);
        return Wait(lines.Length);
    }

    public static void Type(params string[] lines)
    {
        lock (answers)
        {
            answers.Clear();
        }
        foreach (var line in lines)
        {
            ConsoleExperienceManager.Console.Enqueue(line);
        }
    }

    /// <summary>
    /// Runs frames until the lines typed last have this many answers, and returns them.
    /// </summary>
    public static List<string> Wait(int count)
    {
        for (int frame = 0; frame < 3600 && Answers().Count < count; frame++)
        {
            Run(1);
        }
        return Answers();
    }

    public static List<string> Answers()
    {
        lock (answers)
        {
            return answers.Where(z => !z.EndsWith("has exited.")).ToList();
        }
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Frame.Run();
            foreach (var animator in Object.FindObjectsOfType<Animator>())
            {
                seen.Add(animator.name + " " + animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
                if (animator.applyRootMotion)
                {
                    seen.Add(animator.name + " root");
                }
            }
            foreach (var source in Object.FindObjectsOfType<AudioSource>().Where(z => z.clip))
            {
                seen.Add(source.name + " " + source.clip.name);
            }
            if (CameraControl.ActiveBlend != null)
            {
                seen.Add("Camera blend");
            }
        }
    }

    /// <summary>
    /// Whether the frames showed the object in that animator state, or with that sound.
    /// </summary>
    public static bool Saw(string name, string what)
    {
        return seen.Contains(name + " " + what) || seen.Contains(name + " " + Animator.StringToHash(what));
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Camelot.Actions;
using Action = Camelot.Actions.Action;

/// <summary>
/// Starts the story: opens the experience manager and the in-game console, starts the action that
/// each "start Name(arguments)" line names, updates the running actions every frame and answers
/// each on the channel that sent it.
/// </summary>
public class ExperienceManager : MonoBehaviour
{
    /// <summary>
    /// The command line; "-em_path" is followed by the experience manager's path.
    /// </summary>
    internal static string[] commandLine = Environment.GetCommandLineArgs();

    private Communication external;
    private Communication console;
    private readonly List<(Action action, string call, Communication channel)> running = new List<(Action, string, Communication)>();

    /// <summary>
    /// True once the experience manager has exited and no action is running.
    /// </summary>
    internal bool Finished => external.Exited && running.Count == 0;

    void Start()
    {
        int i = Array.IndexOf(commandLine, "-em_path");
        external = new ExternalCommunication(i >= 0 && i + 1 < commandLine.Length ? commandLine[i + 1] : "");
        console = new ConsoleCommunication();
    }

    void Update()
    {
        string line;
        while ((line = external.Read()) != null)
        {
            Camelot.LoadingManager.stage = 6;
            Run(line, external);
        }
        while ((line = console.Read()) != null)
        {
            Run(line, console);
        }
        foreach (var entry in running.ToList())
        {
            try
            {
                if (entry.action.Status == Status.Running)
                {
                    entry.action.Update();
                }
            }
            catch (Exception e)
            {
                Answer(entry, "failed " + entry.call + ": " + e.Message);
                continue;
            }
            if (entry.action.Status == Status.Succeeded)
            {
                Answer(entry, "succeeded " + entry.call);
            }
            else if (entry.action.Status == Status.Failed)
            {
                Answer(entry, "failed " + entry.call + ": " + entry.action.StatusMessage);
            }
        }
    }

    /// <summary>
    /// Creates and starts the action that the line names.
    /// </summary>
    private void Run(string line, Communication channel)
    {
        var match = Regex.Match(line, @"^\s*start\s+(\w+)\s*\((.*)\)\s*$");
        var type = match.Success ? typeof(Action).Assembly.GetTypes().FirstOrDefault(z => z.Name == match.Groups[1].Value && z.IsSubclassOf(typeof(Action)) && !z.IsAbstract) : null;
        var constructor = type?.GetConstructors().FirstOrDefault(z => z.GetParameters().Length == 0 || (z.GetParameters().Length == 1 && z.GetParameters()[0].ParameterType == typeof(string[])));
        if (constructor == null)
        {
            channel.Write("error " + ErrorMessages.FailedToParse(line));
            return;
        }
        var arguments = match.Groups[2].Value.Trim().Length == 0 ? new string[0] : match.Groups[2].Value.Split(',').Select(z => z.Trim()).ToArray();
        var entry = (action: (Action)null, call: type.Name + "(" + string.Join(", ", arguments) + ")", channel);
        try
        {
            entry.action = (Action)constructor.Invoke(constructor.GetParameters().Length == 0 ? new object[0] : new object[] { arguments });
            entry.action.root = entry.action;
            running.Add(entry);
            entry.action.Start();
        }
        catch (Exception e)
        {
            Answer(entry, "failed " + entry.call + ": " + ((e as TargetInvocationException)?.InnerException ?? e).Message);
        }
    }

    private void Answer((Action action, string call, Communication channel) entry, string answer)
    {
        running.Remove(entry);
        entry.channel.Write(answer);
    }

    void OnDestroy()
    {
        external?.Close();
        console?.Close();
    }
}

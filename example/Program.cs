// The host's part of the example: builds the scene, runs frames of 1/60 s, passes its command line
// on, types the lines of its standard input into the in-game console and shows the console on
// standard output. It ends once its input is closed, the experience manager has exited and no
// action is running.
using System;
using System.Threading;
using System.Threading.Tasks;
using Camelot.Api;
using UnityEngine;

ExperienceManager.commandLine = args;
InGameConsole.Display += Console.WriteLine;
ExampleScene.Build();
var manager = UnityEngine.Object.FindObjectOfType<ExperienceManager>();
var typed = Task.Run(Console.In.ReadLine);
var closed = false;
while (true)
{
    while (!closed && typed.IsCompleted)
    {
        closed = typed.Result == null;
        if (!closed)
        {
            ConsoleExperienceManager.Console.Enqueue(typed.Result);
            typed = Task.Run(Console.In.ReadLine);
        }
    }
    Frame.Run();
    if (closed && manager.Finished)
    {
        break;
    }
    Thread.Sleep(TimeSpan.FromSeconds(Time.deltaTime));
}
UnityEngine.Object.Destroy(manager.gameObject);
Frame.Run();

/*
 * Runs an experience manager as a child process and exchanges text lines with it over standard
 * input and output. The constructor picks a script for the platform, starts it through cmd.exe or
 * sh, and begins asynchronous reads. Each stdout line lands in a synchronized queue that Read
 * drains without blocking, while stderr lines go to the Unity error log. The diagnostic text
 * gathered in error is shown only if the process exits before loading reaches stage 6.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;

using Debug = UnityEngine.Debug;
using RuntimePlatform = UnityEngine.RuntimePlatform;

using Camelot.UI;

class ExternalCommunication : Communication {
    /// <summary>
    /// Synchronized because the output events are raised on threads other than the one that calls
    /// Read.
    /// </summary>
    private Queue inputQueue = Queue.Synchronized (new Queue());
    private string error;
    
    private Process subProcess;

    /// <summary>
    /// false means the given path existed; true means it fell back to the default script, which
    /// exists; null means the default script is missing too.
    /// </summary>
    bool? usedDefault = false;
    
    internal ExternalCommunication (string argument, string arguments = "") : base (argument) {
        
        string args = null;
        
        error += "Em_path argument is:\n" + argument + "\n";

        // Setup for running on external Experience Manager
        subProcess = new Process();


        if (UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor ) {
            // Windows
            if (!File.Exists (argument)) {
                usedDefault = true;

                error += "Specified experience manager does not exist. Defaulting to StartExperienceManager.bat.";

                error += "\nPath to StartExperienceManager.bat is:\n" + Directory.GetCurrentDirectory();

                if(!File.Exists("StartExperienceManager.bat")) {
                    // The launch still goes ahead below, so a missing script is reported through
                    // OnExited.
                    usedDefault = null;
                }
            } else {
                error += "The path to the specified experience manager is:\n" + Path.GetFullPath (argument);
            }

            args = File.Exists (argument) ? Path.GetFullPath (argument) : "StartExperienceManager.bat";
            
            subProcess.StartInfo.FileName = "cmd.exe";
            subProcess.StartInfo.Arguments += " /c \"" + args + "\"";

            error += "\nRunning: cmd.exe / c \"" + args + "\"";
        } else if (UnityEngine.Application.platform == RuntimePlatform.LinuxEditor || UnityEngine.Application.platform == RuntimePlatform.LinuxPlayer) {
            // Linux
            string dataPath = UnityEngine.Application.dataPath;
            // This goes two levels up from the data folder: for /games/App/App_Data, gameFolder is
            // /games/App and the script is looked for in /games.
            string gameFolder = dataPath.Substring(0,dataPath.LastIndexOf('/'));
            string gameParentFolder = gameFolder.Substring(0, gameFolder.LastIndexOf('/'));

            if (!File.Exists (argument)) {
                usedDefault = true;

                error += "Specified experience manager does not exist. Defaulting to StartExperienceManager.sh";

                error += "\nPath to StartExperienceManager.bat is:\n" + gameParentFolder;

                if(!File.Exists(gameParentFolder + "/StartExperienceManager.sh")) {
                    usedDefault = null;
                }

            } else {
                error += "The path to the specified experience manager is:\n" + Path.GetFullPath (argument);
            }

            args = File.Exists (argument) ? Path.GetFullPath (argument) : gameParentFolder + "/StartExperienceManager.sh";
            
            subProcess.StartInfo.FileName = "sh";
            subProcess.StartInfo.Arguments = "\"" + args + "\"";

            error += "\nRunning: sh \"" + args + "\"";

        } else {
            throw new Exception("This operating system is not supported");
        }


            // Shell execution must be off for the stream redirection to be allowed.
            subProcess.StartInfo.CreateNoWindow = true;
            subProcess.StartInfo.UseShellExecute = false;
            subProcess.StartInfo.RedirectStandardInput = true;
            subProcess.StartInfo.RedirectStandardOutput = true;
            subProcess.StartInfo.RedirectStandardError = true;

            // Without EnableRaisingEvents the Exited event would not fire.
            subProcess.EnableRaisingEvents = true;
            subProcess.OutputDataReceived += new DataReceivedEventHandler (OnOutputDataReceived);
            subProcess.ErrorDataReceived += new DataReceivedEventHandler (OnOutputErrorReceived);
            subProcess.Exited += new EventHandler (OnExited);

            subProcess.Start();

            // Asynchronous line reads can start only after Start; each line then raises
            // OnOutputDataReceived or OnOutputErrorReceived.
            subProcess.BeginOutputReadLine();
            subProcess.BeginErrorReadLine();
    }

    void OnOutputDataReceived (object sender, DataReceivedEventArgs e) {
        // A null Data marks the end of the stream, so it is not queued.
        if (e.Data != null) {
            inputQueue.Enqueue (e.Data);
        }
    }

    void OnOutputErrorReceived (object sender, DataReceivedEventArgs e) {
        if (e.Data != null) {
            Debug.LogError (e.Data);
        }
    }

    void OnExited (object sender, EventArgs e) {
        subProcess.OutputDataReceived -= new DataReceivedEventHandler (OnOutputDataReceived);
        subProcess.Exited -= new EventHandler (OnExited);

        Camelot.Api.InGameConsole.WriteLine ("ConsoleCommunication has exited.");

        // only error if the game had already started to load
        if (Camelot.LoadingManager.stage >= 6) {
            ErrorManager.Error ("The communication with the experience manager was interrupted.");
        } else {
            // Before stage 6 the collected diagnostics are shown with a reason chosen from
            // usedDefault, and then cleared.
            if(usedDefault != null) {
                if(usedDefault == true) { 
                    error += "\nThere seems to be an issue with the content of StartExperienceManager.";
                } else {
                    error += "\nSpecified ExperienceManager failed to initiate.";
                }
            } else {
                error += "\nFailed to find StartExperienceManager";
            }
            
            ErrorManager.Error(error);
            error = "";
        }

        // Set last, after reporting, so an owner polling Exited sees it only once the error has
        // been raised.
        Exited = true;
    }

    internal override void Close() {
        // Only a still-running process is killed; after it exits, Close has no effect.
        if (subProcess != null && !subProcess.HasExited) {
            subProcess.Kill();
        }
    }

    internal override string Read() {
        // Returns null when no line is waiting, so callers poll rather than block.
        if (inputQueue.Count > 0) {
            return inputQueue.Dequeue () as string;
        } else {
            return null;
        }
    }

    internal override void Write (string message) {
        try {
            // Any exception from the write is swallowed, so a failed send leaves no trace.
            subProcess.StandardInput.WriteLine (message);
        } catch {
        }
    }
}

// The example host: plays the game from commands typed on standard input (see README.md).
using System;
using System.IO;
using UnityEngine;

Host.Start(Environment.GetEnvironmentVariable("BIKE_SAVE") ?? Path.Combine(Path.GetTempPath(), "motorbike-save.txt"));
string line;
while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
    Host.Run(line);

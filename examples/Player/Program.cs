// The player: does the engine's part for the game's scripts. It registers every scene, loads Menu (or
// the scene named as its argument), then runs the commands it reads from standard input (README).
using System;
using UnityEngine;

Host.Output = Console.WriteLine;
Scenes.RegisterAll();
Host.Load(args.Length > 0 ? args[0] : "Menu");
for (string line; !Host.QuitRequested && (line = Console.ReadLine()) != null;) Commands.Run(line);

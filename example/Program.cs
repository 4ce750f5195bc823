// The start: plays the scene on this machine, reading commands from standard input.
using System;
using UnityEngine;

Application.isEditor = false;
PlayerLoop.Start (Scene.Build);
string line;
while (!Commands.quit && (line = Console.ReadLine ()) != null) {
	Console.WriteLine (Commands.Run (line));
}
Commands.Quit ();

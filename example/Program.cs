using System;
using System.IO;

// Starts the game on "Main Screen" and reads one command a line until quit, end of input or Application.Quit.
var prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Mallow", "PlayerPrefs.txt");
var host = new Host(prefs, Console.Out);
string line;
while (host.Running && (line = Console.ReadLine()) != null)
    host.Run(line);

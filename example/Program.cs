using System;
using System.IO;

// dotnet run --project example -- [--screen 1080x1920] [--prefs FILE], then commands on standard input.
int width = 1080, height = 1920;
string prefs = Path.Combine(Directory.GetCurrentDirectory(), "game.prefs");
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--screen")
    {
        var size = args[i + 1].Split('x');
        width = int.Parse(size[0]);
        height = int.Parse(size[1]);
    }
    else if (args[i] == "--prefs") prefs = args[i + 1];
}
Commands.Start(width, height, prefs);
string line;
while ((line = Console.ReadLine()) != null) Commands.Run(line);

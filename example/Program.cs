// The start: plays the Unity player's part. Saves go to the folder named by the first argument.
using System;

Player player = new Player(args.Length > 0 ? args[0] : null);
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
        continue;
    Console.WriteLine("> " + line);
    player.Run(line);
}

/*
 * Starts the game from its flags, then passes each input line to Player.Do.
 */
using System;
using System.Linq;

Player.Start(args.Contains("--test"), args.Contains("--stage"), "playerprefs.txt");
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
    {
        Console.WriteLine("> " + line);
    }
    Player.Do(line);
}

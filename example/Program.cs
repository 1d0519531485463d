// Starts the game: `dotnet run --project example [-- SEED]` loads mainMenu and reads click, key, wait
// and show lines from standard input until it ends or the game quits.
using System;
using UnityEngine;

Host.Start(args.Length > 0 && int.TryParse(args[0], out int seed) ? seed : Environment.TickCount);
for (string line; !Engine.Quitted && (line = Console.ReadLine()) != null;)
{
    if (!Host.Run(line)) Console.WriteLine(Host.Usage);
}
if (Engine.Quitted) Console.WriteLine("quit");

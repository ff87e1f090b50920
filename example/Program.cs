/*
 * Prints the start view, then echoes and runs stdin lines until quit.
 */
using System;
using UnityEngine;

Console.Write(Host.Start());
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    Console.Write(Host.Run(line));
}

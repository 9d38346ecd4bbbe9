// Tool modes of the host: the game's level tools, run as the Unity editor would run them.
using System;

public static class Tools
{
    public static int Run(string[] args)
    {
        Console.WriteLine("unknown mode " + args[0]);
        return 2;
    }
}

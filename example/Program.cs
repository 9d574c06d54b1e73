using System;
using UnityEngine;

/* Builds the game's scene, then runs a typed command a line and prints what the screen shows */
public static class Program
{
    public static void Main()
    {
        GameScene scene = new GameScene();
        Engine.Step();
        Console.WriteLine(GameScene.USAGE);
        Console.Write(scene.describe());
        for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
        {
            Console.Write(scene.runCommand(line) ? scene.describe() : GameScene.USAGE + "\n");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene through its typed commands, in a temporary working directory that
/// holds copies of the data files. The game's state is read by reflection only to choose a route.
/// </summary>
public class Play : IDisposable
{
    private readonly string myOldDirectory = Directory.GetCurrentDirectory();
    private readonly string myDirectory = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
    public GameScene myScene;

    public Play()
    {
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "Assets")))
        {
            root = Path.GetDirectoryName(root);
        }
        foreach (string file in new[] { "TriviaQuestions.txt", "TriviaAnswers.txt" }
            .Concat(Directory.GetFiles(Path.Combine(root, "Assets/Scripts"), "*.*", SearchOption.AllDirectories)
            .Select(f => Path.GetRelativePath(root, f)).Where(f => f.EndsWith(".txt") || f.EndsWith(".xml"))))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(myDirectory, file)));
            File.Copy(Path.Combine(root, file), Path.Combine(myDirectory, file));
        }
        Directory.SetCurrentDirectory(myDirectory);
        newScene();
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(myOldDirectory);
        Directory.Delete(myDirectory, true);
    }

    public void newScene()
    {
        myScene = new GameScene();
        Engine.Step();
    }

    public string screen => myScene.describe();
    public GameLocation location => (GameLocation)read(myScene.myGameControl, "myGameLocation");
    public Cave cave => (Cave)read(myScene.myCave, "myCave");
    public int room => location.getPlayerLocation();
    public Vector2 player => myScene.myPlayer.transform.position;

    public static object read(object owner, string field)
    {
        return owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    public void run(string command)
    {
        Assert.True(myScene.runCommand(command), command);
    }

    /* Starts games until one's map and hazards give a route that fits */
    public List<CaveDirection> startGame(Func<int, bool> isGoal)
    {
        for (int tries = 0; ; tries++)
        {
            run("Select");
            List<CaveDirection> found = route(isGoal);
            if (found != null || tries == 50)
            {
                return found;
            }
            newScene();
        }
    }

    public bool isBatOrWumpus(int roomNumber)
    {
        return roomNumber == location.getWumpusLocation()
            || roomNumber == location.getHazardLocation(2) || roomNumber == location.getHazardLocation(3);
    }

    /* The doors from the player's room to a room that fits, through rooms free of bats and Wumpus */
    public List<CaveDirection> route(Func<int, bool> isGoal)
    {
        var from = new Dictionary<int, (int, CaveDirection)>();
        var rooms = new Queue<int>(new[] { room });
        while (rooms.Count > 0)
        {
            int current = rooms.Dequeue();
            if (isGoal(current))
            {
                var doors = new List<CaveDirection>();
                for (; current != room; current = from[current].Item1)
                {
                    doors.Insert(0, from[current].Item2);
                }
                return doors;
            }
            for (int d = 0; d < 6 && (current == room || !isBatOrWumpus(current)); d++)
            {
                int next = cave.getAdjacentRoomNumber(current, (CaveDirection)d);
                if (cave.getActiveDoors(current)[d] && next != room && !from.ContainsKey(next))
                {
                    from[next] = (current, (CaveDirection)d);
                    rooms.Enqueue(next);
                }
            }
        }
        return null;
    }

    public void walkTo(Vector2 target)
    {
        Vector2 offset = target - player;
        float distance = offset.magnitude;
        if (distance > 0.05f)
        {
            run(string.Format(CultureInfo.InvariantCulture, "move {0} {1} {2}", offset.x / distance,
                offset.y / distance, distance / myScene.myPlayer.SPEED));
        }
    }

    public void goThrough(CaveDirection door)
    {
        walkTo(myScene.myCave.myDoors[(int)door].getFrontCoordinates());
        run("Enter");
    }

    /* Goes back and forth through a door to a room free of bats and Wumpus until no essence is left */
    public void loseGame()
    {
        goThrough(startGame(r => r != room && !isBatOrWumpus(r))[0]);
        for (int turns = 1; turns < 10; turns++)
        {
            run("Enter");
        }
        run("wait 3.5");
    }

    /* Goes through the doors, taking each room's coin where the essence would fall below least */
    public void follow(List<CaveDirection> doors, int least = 1)
    {
        foreach (CaveDirection door in doors)
        {
            if (myScene.myPlayer.getScore() - 1 < least)
            {
                walkTo(myScene.myCave.myCoin.transform.position);
            }
            goThrough(door);
        }
    }
}

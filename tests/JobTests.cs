/*
 * Plays the example's scene through Play's typed commands and checks the text screen after each
 * job of the cave. Many tests call startGame with a goal room, so Play restarts games until the
 * random map and hazards allow a route, and follow then walks it, taking coins when essence runs
 * low. Times given to wait and move are seconds of game time, and positions print as (x, y) with
 * one decimal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each of the cave's jobs, played on the example's scene as a player would.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Rebuilds the Doors line the screen should show for the player's room: each door object whose
    /// direction is open in the cave, in myDoors order, with its front point as x, y.
    /// </summary>
    private static string doorsOf(Play play)
    {
        bool[] shown = play.cave.getActiveDoors(play.room);
        return "Doors:" + string.Concat(play.myScene.myCave.myDoors.Where(d => shown[(int)d.direction])
            .Select(d => " " + d.direction + " " + (Vector2)d.getFrontCoordinates()));
    }

    [Fact]
    public void startShowsTheMenuWithItsMusicAndWaitsPaused()
    {
        using Play play = new Play();
        Assert.Equal("[Menu] Press Select (menu music playing)\n", play.screen);
        Assert.True(play.myScene.myGameControl.getIsPaused());
    }

    [Fact]
    public void selectStartsANewGameInTheFirstRoom()
    {
        using Play play = new Play();
        play.run("Select");
        Assert.StartsWith("Talismans: 1 | Turns: 0 | Essence: 10 | Room: " + play.room + " (game music playing)\n", play.screen);
        Assert.Contains(doorsOf(play) + "\n", play.screen);
        // A new game's first room holds its coin at (7, -11) and no Wumpus, and the map is one of
        // the five numbered caves.
        Assert.Contains("Coin at (7.0, -11.0)", play.screen);
        Assert.DoesNotContain("Wumpus at", play.screen);
        Assert.InRange(play.myScene.myCave.getCaveNumber(), 1, 5);
        Assert.False(play.myScene.myGameControl.getIsPaused());
        Assert.False(play.myScene.myMenu.MenuMusic.isPlaying);
    }

    [Fact]
    public void roomInfoWarnsOfEachHazardNextDoorOnce()
    {
        using Play play = new Play();
        // The goal only asks for a second safe room, so the route has at least one door: the first
        // pass checks the starting room, the second the room through doors[0].
        List<CaveDirection> doors = play.startGame(r => r != play.room && !play.isBatOrWumpus(r));
        for (int visit = 0; visit < 2; visit++)
        {
            play.follow(doors.Take(visit).ToList());
            GameLocation location = play.location;
            int[] next = play.cave.getAdjacentRooms(play.room);
            var warnings = new List<string>();
            if (next.Contains(location.getWumpusLocation())) warnings.Add("I smell a Wumpus");
            // Hazards 0 and 1 are the pits and 2 and 3 the bats; two of a kind next door still
            // give one warning.
            if (next.Contains(location.getHazardLocation(0)) || next.Contains(location.getHazardLocation(1))) warnings.Add("I feel a draft");
            if (next.Contains(location.getHazardLocation(2)) || next.Contains(location.getHazardLocation(3))) warnings.Add("I hear bats");
            string shown = play.screen.Split('\n').FirstOrDefault(l => l.StartsWith("Room info: "));
            // Eleven characters strip the Room info prefix; order is ignored, and a missing line
            // stands for no warnings.
            Assert.Equal(warnings.OrderBy(w => w), (shown?.Substring(11).Split(", ") ?? new string[0]).OrderBy(w => w));
        }
    }

    [Fact]
    public void enterGoesThroughTheDoorThePlayerStandsAt()
    {
        using Play play = new Play();
        CaveDirection door = play.startGame(r => r != play.room && !play.isBatOrWumpus(r))[0];
        int next = play.cave.getAdjacentRoomNumber(play.room, door);
        // Enter away from any door does nothing: no turn passes and no essence is spent.
        play.run("Enter");
        Assert.Contains("Turns: 0 | Essence: 10", play.screen);

        play.goThrough(door);
        Assert.Equal(next, play.room);
        // One turn costs one essence, 10 down to 9.
        Assert.StartsWith("Talismans: 1 | Turns: 1 | Essence: 9 | Room: " + next + " ", play.screen);
        Assert.Contains(doorsOf(play), play.screen);
        // The opposite door is three on, modulo six: leaving by door 1 puts the player at the
        // front of door 4 in the next room.
        Assert.Equal(play.myScene.myCave.myDoors[((int)door + 3) % 6].getFrontCoordinates(), (Vector3)play.player);
    }

    [Fact]
    public void aCoinTouchedIsCollectedAndStaysGone()
    {
        using Play play = new Play();
        CaveDirection door = play.startGame(r => r != play.room && !play.isBatOrWumpus(r))[0];
        play.walkTo(play.myScene.myCave.myCoin.transform.position);
        // A coin adds three essence, 10 to 13; after the next door costs one, the second coin
        // takes 12 to 15.
        Assert.Contains("Essence: 13", play.screen);
        Assert.DoesNotContain("Coin at", play.screen);

        play.goThrough(door);
        Assert.Contains("Coin at", play.screen);
        play.walkTo(play.myScene.myCave.myCoin.transform.position);
        Assert.Contains("Essence: 15", play.screen);

        // Going back through the opposite door finds the first room's coin still taken.
        play.goThrough((CaveDirection)(((int)door + 3) % 6));
        Assert.DoesNotContain("Coin at", play.screen);
        Assert.Equal(2, play.myScene.myPlayer.getCoins());
    }

    [Fact]
    public void makingATalismanTakesOneSecondAndKeepsTheEssence()
    {
        using Play play = new Play();
        play.run("Select");
        play.run("MakeTalisman");
        Assert.Contains("Talisman at (0.0, -6.5)", play.screen);
        play.run("wait 1");
        Assert.Contains("Talismans: 2 | Turns: 0 | Essence: 10", play.screen);
        Assert.DoesNotContain("Talisman at", play.screen);
    }

    [Fact]
    public void aThrownTalismanCostsFiveAndNeedsSevenEssence()
    {
        using Play play = new Play();
        play.run("Select");
        // The first open door, whatever lies behind it; whether the throw kills the Wumpus is
        // settled here from the room that door leads to.
        CaveDirection door = (CaveDirection)Array.IndexOf(play.cave.getActiveDoors(play.room), true);
        Vector3 front = play.myScene.myCave.myDoors[(int)door].getFrontCoordinates();
        bool hitsWumpus = play.cave.getAdjacentRoomNumber(play.room, door) == play.location.getWumpusLocation();
        play.walkTo(front);
        play.run("Talisman");
        Assert.Contains("Talismans: 0 | Turns: 0 | Essence: 5", play.screen);
        Assert.Contains("Talisman at " + (Vector2)front, play.screen);
        play.run("wait 1.5");
        Assert.Contains("Talisman at " + (Vector2)front, play.screen);
        // The talisman stays at the door front for at least 1.5 s and is gone by 1.7 s; a Wumpus
        // location of -1 marks it defeated.
        play.run("wait 0.2");
        Assert.DoesNotContain("Talisman at", play.screen);
        Assert.Equal(hitsWumpus, play.location.getWumpusLocation() == -1);

        play.run("MakeTalisman");
        play.run("wait 1");
        play.run("Talisman");
        // With one talisman in hand but only 5 of the 7 essence needed, the throw is refused and
        // nothing changes.
        Assert.Contains("Talismans: 1 | Turns: 0 | Essence: 5", play.screen);
        Assert.False(play.myScene.myPlayer.getWillTalisman());
    }

    [Fact]
    public void aBatCarriesThePlayerToAnEmptyRoomAndFliesOn()
    {
        using Play play = new Play();
        play.follow(play.startGame(r => r == play.location.getHazardLocation(2) || r == play.location.getHazardLocation(3)));
        int batRoom = play.room;
        int turns = play.myScene.myPlayer.getTurns();
        Assert.Contains("Bat at", play.screen);
        Assert.StartsWith("[Screen] FadeToBlack\n", play.screen);

        play.run("wait 1.2");
        Assert.NotEqual(batRoom, play.room);
        Assert.Contains("Turns: " + (turns + 1) + " ", play.screen);
        Assert.DoesNotContain("Bat at", play.screen);
        // After 1.2 s the player is in another room free of bats and Wumpus, standing at (0, -6),
        // and the carry counts as one more turn.
        Assert.Equal(new Vector2(0, -6), play.player);
        Assert.False(play.isBatOrWumpus(play.room));
        Assert.Contains(doorsOf(play), play.screen);
    }

    [Fact]
    public void aPitRoomBuildsANewMazeEachVisit()
    {
        using Play play = new Play();
        List<CaveDirection> doors = play.startGame(r => r == play.location.getHazardLocation(0) || r == play.location.getHazardLocation(1));
        var mazes = new List<Vector2[]>();
        for (int visit = 0; visit < 2; visit++)
        {
            play.follow(doors);
            // The walls are the active objects named Wall; their count must match the Maze walls
            // line, and all lie within x -8 to 7 and y -11 to -1.
            mazes.Add(Engine.objects.Where(o => o.activeInHierarchy && o.name.StartsWith("Wall")).Select(o => (Vector2)o.transform.position).ToArray());
            Assert.Contains("Maze walls: " + mazes[visit].Length + "\n", play.screen);
            Assert.All(mazes[visit], w => Assert.True(w.x >= -8 && w.x <= 7 && w.y <= -1 && w.y >= -11));
            play.follow(new List<CaveDirection> { (CaveDirection)(((int)doors.Last() + 3) % 6) });
            Assert.DoesNotContain("Maze walls", play.screen);
            // Back in the room before the pit, only the last door is needed to enter it again.
            doors = new List<CaveDirection> { doors.Last() };
        }
        Assert.NotEqual(mazes[0], mazes[1]);

        // A new game leaves no walls of the maze that was loaded.
        play.follow(doors);
        Assert.Contains("Maze walls", play.screen);
        play.myScene.myGameControl.createNewGame("Exorcist");
        Assert.DoesNotContain("Maze walls", play.screen);
    }

    [Fact]
    public void theWumpusFollowsThePlayerAndItsProjectilesCostEight()
    {
        using Play play = new Play();
        List<CaveDirection> doors = play.startGame(r => r == play.location.getWumpusLocation());
        // follow takes a room's coin first whenever the next door would leave less than 10
        // essence.
        play.follow(doors, 10);
        Vector2 wandering = play.myScene.myCave.myWumpus.myWumpus.transform.position;
        Assert.Contains("Wumpus at", play.screen);
        play.run("wait 0.5");
        Assert.NotEqual(wandering, (Vector2)play.myScene.myCave.myWumpus.myWumpus.transform.position);
        Assert.DoesNotContain("Projectiles", play.screen);

        play.goThrough((CaveDirection)(((int)doors.Last() + 3) % 6));
        Assert.DoesNotContain("Wumpus at", play.screen);
        play.run("wait 1.5");
        // The room entered has no Wumpus at first; within 1.5 s it has followed and stands at the
        // player's position.
        Assert.Contains("Wumpus at " + play.player, play.screen);

        // Projectiles fly past a player standing on the Wumpus, so the player steps away.
        int essence = play.myScene.myPlayer.getScore();
        // Steps of 0.1 s toward (0, -6), at most 40, stop once the essence changes; exactly one
        // hit costs 8, and the projectile that hit is gone from around the player.
        for (int steps = 0; steps < 40 && play.myScene.myPlayer.getScore() == essence; steps++)
        {
            Vector2 away = new Vector2(0, -6) - play.player;
            away.Normalize();
            play.run(FormattableString.Invariant($"move {away.x} {away.y} 0.1"));
        }
        Assert.Equal(essence - 8, play.myScene.myPlayer.getScore());
        Assert.DoesNotContain(Engine.objects, o => o.activeInHierarchy && o.tag == "Projectile"
            && ((Vector2)o.transform.position - play.player).magnitude < 0.8f);
    }

    [Fact]
    public void theOrbOfADefeatedWumpusWinsTheGame()
    {
        using Play play = new Play();
        // The first open door of room r that leads to the Wumpus, or -1 cast to CaveDirection when
        // none does.
        Func<int, CaveDirection> doorToWumpus = r => (CaveDirection)Enumerable.Range(0, 6).FirstOrDefault(d =>
            play.cave.getActiveDoors(r)[d] && play.cave.getAdjacentRoomNumber(r, (CaveDirection)d) == play.location.getWumpusLocation(), -1);
        // The route ends in a safe room with such a door, and follow keeps at least 7 essence, the
        // least a throw needs.
        play.follow(play.startGame(r => !play.isBatOrWumpus(r) && (int)doorToWumpus(r) >= 0), 7);
        CaveDirection door = doorToWumpus(play.room);
        play.walkTo(play.myScene.myCave.myDoors[(int)door].getFrontCoordinates());
        play.run("Talisman");
        play.run("wait 1.7");
        // After 1.7 s the talisman has landed through that door, and the smell warning is gone
        // with the Wumpus.
        Assert.DoesNotContain("I smell a Wumpus", play.screen);

        play.goThrough(door);
        Assert.Contains("WumpusOrb at (-4.0, -6.0)", play.screen);
        int essence = play.myScene.myPlayer.getScore();
        play.walkTo(play.myScene.myCave.myWumpusOrb.myWumpusOrb.transform.position);
        // The orb, left at (-4, -6) in the Wumpus's room, adds 50 essence.
        Assert.Contains("Essence: " + (essence + 50), play.screen);
        play.run("wait 3.5");
        // 3.5 s later the game ends, and the menu and end screen show the final score with the win
        // message.
        Assert.Equal("[Menu] Press Select (menu music playing)\n[End screen] Score: " + (essence + 50)
            + " / Congratulations! You have successfully defeated the Wumpus!\n", play.screen);
    }

    [Fact]
    public void noEssenceLeftLosesTheGame()
    {
        using Play play = new Play();
        play.loseGame();
        Assert.Equal("[Menu] Press Select (menu music playing)\n[End screen] Score: 0  / The Wumpus has bested another traveler...\n", play.screen);
        Assert.True(play.myScene.myGameControl.getIsPaused());
    }

    [Fact]
    public void selectLeavesTheEndScreenForTheMenuAndANewGame()
    {
        using Play play = new Play();
        play.loseGame();
        play.run("Select");
        // The first Select leaves the end screen for the menu; the second starts a game with the
        // player at (0, -6).
        Assert.Equal("[Menu] Press Select (menu music playing)\n", play.screen);
        play.run("Select");
        Assert.StartsWith("Talismans: 1 | Turns: 0 | Essence: 10 | Room: " + play.room + " ", play.screen);
        Assert.EndsWith("Player at (0.0, -6.0)\n", play.screen);
    }
}

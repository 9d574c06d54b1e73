/*
 * Checks the cave's map data, the Player's essence arithmetic, GameLocation's placement of hazards
 * and the Maze's grid, mostly on objects made with new rather than in a running scene. Only the
 * map test and the Wumpus chase test build a Play, the first to reach the live Cave and the second
 * to play a route through the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The cave's data and the rules that the cave's jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void everyCaveMapHasTunnelsOpenFromBothSidesReachingEveryRoom()
    {
        using Play play = new Play();
        Cave cave = play.cave;
        var maps = new HashSet<string>();
        for (int map = 1; map <= 5; map++)
        {
            cave.setCaveNumber(map);
            var reached = new HashSet<int> { 0 };
            var rooms = new Queue<int>(reached);
            while (rooms.Count > 0)
            {
                int room = rooms.Dequeue();
                bool[] doors = cave.getActiveDoors(room);
                Assert.Contains(true, doors);
                for (int d = 0; d < 6; d++)
                {
                    int next = cave.getAdjacentRoomNumber(room, (CaveDirection)d);
                    // Going through door d and back through (d + 3) % 6 must return to the same
                    // room, and a door must be open on both sides or on neither.
                    Assert.Equal(room, cave.getAdjacentRoomNumber(next, (CaveDirection)((d + 3) % 6)));
                    Assert.Equal(doors[d], cave.getActiveDoors(next)[(d + 3) % 6]);
                    if (doors[d] && reached.Add(next))
                    {
                        rooms.Enqueue(next);
                    }
                }
            }
            Assert.Equal(30, reached.Count);
            // The map's 180 door flags, 30 rooms by six, joined into one string, must differ from
            // every earlier map's.
            Assert.True(maps.Add(string.Join(",", Enumerable.Range(0, 30).SelectMany(cave.getActiveDoors))));
        }
    }

    [Fact]
    public void essenceSumsTurnsCoinsTalismansAndHitsWithTheOrbAddedBeforeTheFloor()
    {
        Player player = new Player();
        Assert.Equal(10, player.getEssence(false));
        player.setTurnsIncrement();
        player.setCoinsIncrement();
        // A turn costs one and a coin adds three: 10 − 1 + 3 = 12.
        Assert.Equal(12, player.getEssence(false));
        Assert.True(player.makeTalisman(false));
        Assert.Equal(2, player.getTalismans());
        Assert.Equal(12, player.getEssence(false));
        player.setProjectileHit();
        player.setProjectileHit();
        // Two hits at eight each give 12 − 16 = −4, floored to 0; with true the orb's 50 is added
        // first, 12 − 16 + 50 = 46, so nothing is lost to the floor.
        Assert.Equal(0, player.getEssence(false));
        Assert.Equal(46, player.getEssence(true));
        player.reset();
        Assert.Equal(10, player.getEssence(false));
    }

    [Fact]
    public void aTalismanIsUsedOnlyWithSevenEssenceAndOneInHand()
    {
        Player player = new Player();
        for (int turns = 0; turns < 3; turns++)
        {
            player.setTurnsIncrement();
        }
        Assert.True(player.canUseTalisman(false));
        player.setTurnsIncrement();
        Assert.False(player.canUseTalisman(false));
        Assert.False(player.setTalismanDecrement(false));
        Assert.Equal(1, player.getTalismans());
        // With true the same player at 6 essence may use the talisman, and the count falls to 0;
        // afterwards even true is refused.
        Assert.True(player.setTalismanDecrement(true));
        Assert.Equal(0, player.getTalismans());
        Assert.False(player.canUseTalisman(true));
    }

    [Fact]
    public void resetPutsEachHazardInARoomOfItsOwnAwayFromTheEntrance()
    {
        GameLocation location = new GameLocation();
        for (int games = 0; games < 50; games++)
        {
            location.reset();
            int[] rooms = Enumerable.Range(0, 4).Select(location.getHazardLocation)
                .Append(location.getWumpusLocation()).Append(location.getPlayerLocation()).ToArray();
            // Four hazards, the Wumpus and the player land in six different rooms within 0 to 29
            // over 50 resets, and the starting room holds a coin.
            Assert.Equal(6, rooms.Distinct().Count());
            Assert.All(rooms, r => Assert.InRange(r, 0, 29));
            Assert.True(location.getCurrRoomCoin());
        }
    }

    [Fact]
    public void aBatCarriesThePlayerToItsNewRoomThenFliesOn()
    {
        GameLocation location = new GameLocation();
        int batRoom = location.getHazardLocation(3);
        location.setPlayerLocation(batRoom);
        location.moveBatAndPlayer();
        Assert.NotEqual(batRoom, location.getPlayerLocation());
        Assert.Equal(location.getHazardLocation(3), location.getPlayerLocation());
        // With the player in bat 3's room, moveBat gives 3 and the bat leaves; with no bat there
        // it gives -1.
        Assert.Equal(3, location.moveBat());
        Assert.False(location.hasBat());
        Assert.Equal(-1, location.moveBat());
    }

    [Fact]
    public void warningsNameEachHazardOnceOrNothing()
    {
        GameLocation location = new GameLocation();
        int[] hazards = Enumerable.Range(0, 4).Select(location.getHazardLocation).Append(location.getWumpusLocation()).ToArray();
        int empty = Enumerable.Range(0, 30).First(r => !hazards.Contains(r));
        // The hazard rooms and an empty one give each warning once, in the order draft, bats,
        // Wumpus, each ending in a newline; only empty rooms give null, not an empty string.
        Assert.Equal("I feel a draft\nI hear bats\nI smell a Wumpus\n", location.getHazardWarnings(hazards.Append(empty).ToArray()));
        Assert.Null(location.getHazardWarnings(new[] { empty, empty }));
    }

    [Fact]
    public void aDefeatedWumpusLeavesOnlyItsOrb()
    {
        GameLocation location = new GameLocation();
        int wumpusRoom = location.getWumpusLocation();
        location.setDefeatedWumpusLocation();
        for (int room = 0; room < 30; room++)
        {
            location.setPlayerLocation(room);
            // After the Wumpus is defeated no room reports a pit, bat or Wumpus, so the hazards go
            // too, and the orb is only in the Wumpus's old room.
            Assert.False(location.hasPit() || location.hasBat() || location.hasWumpus());
            Assert.Equal(room == wumpusRoom, location.hasWumpusOrb());
        }
        Assert.Null(location.getHazardWarnings(Enumerable.Range(0, 30).ToArray()));
    }

    [Fact]
    public void aMazeJoinsEveryCellByOnePathAndOpensToTheOutside()
    {
        Maze maze = new Maze();
        maze.loadMaze();
        MazeCell[,] grid = maze.getMazeGrid();
        // Row and column steps for walls 0 to 3: up, right, down, left, so the wall facing back
        // from a neighbour is (wall + 2) % 4.
        int[,] steps = { { -1, 0 }, { 0, 1 }, { 1, 0 }, { 0, -1 } };
        var cells = new List<(int, int)>();
        int passages = 0;
        for (int row = 0; row < 11; row++)
        {
            for (int col = 0; col < 16; col++)
            {
                Assert.Equal(maze.isWithinBounds(row, col), grid[row, col] != null);
                for (int wall = 0; wall < 4 && grid[row, col] != null; wall++)
                {
                    int nextRow = row + steps[wall, 0], nextCol = col + steps[wall, 1];
                    bool isOpen = !grid[row, col].getWall((WallDirection)wall);
                    bool isInside = maze.isWithinBounds(nextRow, nextCol);
                    // A wall between two cells must agree from both sides, and a wall facing out
                    // of the maze's shape must be open.
                    Assert.True(isInside ? isOpen == !grid[nextRow, nextCol].getWall((WallDirection)((wall + 2) % 4)) : isOpen);
                    passages += isInside && isOpen ? 1 : 0;
                }
                if (grid[row, col] != null)
                {
                    cells.Add((row, col));
                }
            }
        }
        Assert.Equal(136, cells.Count);
        // Each passage is counted from both its cells, so 136 cells need 135 passages, 270 counts;
        // with every cell reached below, there is one path between any two.
        Assert.Equal(2 * (cells.Count - 1), passages);
        var reached = new HashSet<(int, int)> { cells[0] };
        var path = new Stack<(int, int)>(reached);
        while (path.Count > 0)
        {
            (int row, int col) = path.Pop();
            for (int wall = 0; wall < 4; wall++)
            {
                (int, int) next = (row + steps[wall, 0], col + steps[wall, 1]);
                if (!grid[row, col].getWall((WallDirection)wall) && maze.isWithinBounds(next.Item1, next.Item2) && reached.Add(next))
                {
                    path.Push(next);
                }
            }
        }
        Assert.Equal(136, reached.Count);
        // The shape is not the full 11 by 16 grid: (0, 3) and (10, 12) fall outside while their
        // neighbours (0, 4) and (10, 11) lie inside.
        Assert.False(maze.isWithinBounds(0, 3) || maze.isWithinBounds(10, 12) || maze.isWithinBounds(11, 8) || maze.isWithinBounds(-1, 8));
        Assert.True(maze.isWithinBounds(0, 4) && maze.isWithinBounds(3, 1) && maze.isWithinBounds(5, 15) && maze.isWithinBounds(10, 11));
    }

    [Fact]
    public void aChaseEndsWhenThePlayerMovesOnBeforeTheWumpusFollows()
    {
        using Play play = new Play();
        // A room before the Wumpus's where the door beside the one to it, near enough to reach
        // before the Wumpus follows, leads on to a room free of bats and Wumpus.
        int[] beside = { -1, 2, 1, -1, 5, 4 };
        // Doors 1 and 2 are beside each other, as are 4 and 5; doors 0 and 3 have none. Gives the
        // first door that leads to the Wumpus with its pair also open onto a safe room, or -1.
        Func<int, int> doorToWumpus = r => Enumerable.Range(0, 6).FirstOrDefault(d => beside[d] >= 0
            && play.cave.getActiveDoors(r)[d] && play.cave.getActiveDoors(r)[beside[d]]
            && play.cave.getAdjacentRoomNumber(r, (CaveDirection)d) == play.location.getWumpusLocation()
            && !play.isBatOrWumpus(play.cave.getAdjacentRoomNumber(r, (CaveDirection)beside[d])), -1);
        play.follow(play.startGame(r => !play.isBatOrWumpus(r) && doorToWumpus(r) >= 0), 4);
        int door = doorToWumpus(play.room);
        int wumpusRoom = play.location.getWumpusLocation();
        play.goThrough((CaveDirection)door);
        play.goThrough((CaveDirection)((door + 3) % 6));
        play.goThrough((CaveDirection)beside[door]);
        play.run("wait 1.6");
        Assert.DoesNotContain("Wumpus at", play.screen);
        Assert.Equal(wumpusRoom, play.location.getWumpusLocation());
        // 1.6 s is longer than the 1.5 s in which the Wumpus followed in JobTests, yet it stays in
        // its room and the private encounterState is back to NORMAL.
        Assert.Equal(EncounterState.NORMAL, Play.read(play.myScene.myGameControl, "encounterState"));
    }
}

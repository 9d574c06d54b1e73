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
                    Assert.Equal(room, cave.getAdjacentRoomNumber(next, (CaveDirection)((d + 3) % 6)));
                    Assert.Equal(doors[d], cave.getActiveDoors(next)[(d + 3) % 6]);
                    if (doors[d] && reached.Add(next))
                    {
                        rooms.Enqueue(next);
                    }
                }
            }
            Assert.Equal(30, reached.Count);
            Assert.True(maps.Add(string.Join(",", Enumerable.Range(0, 30).SelectMany(cave.getActiveDoors))));
        }
    }
}

using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
    [Fact]
    public void RoomsAreTwentyWideWithEdgesAtFive()
    {
        Assert.Equal(new Vector2(20, 0), RoomScript.CurrantRoom(new Vector2(27, 8)));
        Assert.Equal(6, RoomScript.RoomNumber(new Vector2(27, 8)));
        Assert.Equal(new Vector2(-20, -20), RoomScript.CurrantRoom(new Vector2(4, 4)));
        Assert.Equal(1, RoomScript.RoomNumber(new Vector2(4, 4)));
    }
}

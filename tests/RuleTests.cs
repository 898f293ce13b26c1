/*
 * Drives the BikeRacing scene through scripted Play commands and checks its rules: crash handling
 * over repeated loads, pay for near passes, where traffic is placed at high speed, and the speed
 * cap off the road. Each assertion reads static game state right after a wait, so the waits set
 * what is measured.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void EveryThirdCrashFailsCountingAcrossRuns()
    {
        for (int run = 1; run <= 4; run++)
        {
            Play("load BikeRacing", "wait 3");
            PlaceCar(0, 3);
            Play("wait 2.6");
            // Only the third of the four loads switches to AdScene, so the crash count carries
            // across scene reloads. The other loads stay on the track and show AdPanel.
            Assert.Equal(run == 3 ? "AdScene" : "BikeRacing", Application.loadedLevelName);
            if (run != 3) Assert.True(Shown("AdPanel"));
        }
    }

    [Fact]
    public void NearPassesPayByLateralGapOnceAndRaiseTheSpeedLimit()
    {
        Play("load BikeRacing", "wait 3");
        // Each pair is a lateral gap and the coins that pass should earn: 2.5 earns nothing, 3
        // earns 5 and 7 earns 1.
        foreach (var (gap, pay) in new[] { (2.5f, 0), (3f, 5), (7f, 1) })
        {
            float paid = HarleyVRodDef.coinsGamePlay - HarleyVRodDef.coinsCount;
            int limit = GameControl.Speed;
            PlaceCar(-gap, 0.2f);
            Play("wait 1");
            Assert.Equal(paid + pay, HarleyVRodDef.coinsGamePlay - HarleyVRodDef.coinsCount);
            // The speed limit rises by 5 only on a pass that pays.
            Assert.Equal(limit + (pay > 0 ? 5 : 0), GameControl.Speed);
        }
        Assert.False(HarleyVRodDef.CrushCheck);
    }

    [Fact]
    public void TrafficIsPlacedOnlyFromFiftyAndFasterBandsPlaceWiderGapsMoreOften()
    {
        Play("load BikeRacing", "touch 400 240", "wait 12");
        Assert.DoesNotContain(EngineHost.Scene(), g => g.activeInHierarchy && g.name == "AccordCar(Clone)");

        Play("untouch", "wait 0.0167");
        GameControl.Speed = 200;
        var placedAt = new System.Collections.Generic.List<(float bikeZ, float gap, int speed)>();
        var last = new System.Collections.Generic.Dictionary<GameObject, float>();
        // Runs at most 900 frames of about a sixtieth of a second each. It stops early once two
        // cars have been placed while the bike is at 160 or faster.
        for (int i = 0; i < 900 && placedAt.Count(p => p.speed >= 160) < 2; i++)
        {
            Play("wait 0.0167");
            float z = Bike.transform.position.z;
            foreach (var car in EngineHost.Scene().Where(g => g.activeInHierarchy && (g.name == "AccordCar(Clone)" || g.name == "Truck(Clone)")))
            {
                float carZ = car.transform.position.z;
                // A car counts as newly placed when it is first seen or has jumped forward more
                // than 50 since the last frame. It must also land more than 450 ahead of the bike.
                if ((!last.TryGetValue(car, out var before) || carZ - before > 50) && carZ - z > 450)
                    placedAt.Add((z, carZ - z, PlayerBike_Script.CurrentSpeed));
                last[car] = carZ;
            }
        }
        var fast = placedAt.Where(p => p.speed >= 160).ToList();
        Assert.Equal(2, fast.Count);
        // At speed 200 the expected gap is 700 + (80 - 40) * 5 = 900, within 5 either way; at
        // speed 160 it is 700.
        Assert.All(fast, p => Assert.InRange(p.gap, 700 + (80 - (240 - p.speed)) * 5 - 5, 700 + (80 - (240 - p.speed)) * 5 + 5));
        Assert.InRange(fast[1].bikeZ - fast[0].bikeZ, 200, 215);
    }

    [Fact]
    public void OffTheRoadTheThrottleHoldsOnlyUpTo35()
    {
        Play("load BikeRacing");
        Bike.transform.position = new Vector3(225, -38, 0);
        Play("wait 4");
        Assert.InRange(PlayerBike_Script.CurrentSpeed, 30, 40);
        Bike.transform.position = new Vector3(247, -38, Bike.transform.position.z);
        Play("wait 3");
        Assert.True(PlayerBike_Script.CurrentSpeed > 90);
    }
}

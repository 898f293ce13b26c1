/*
 * Checks the level scenes by driving the host with wait commands. NextJump steps the game a frame
 * at a time until a road patch's z changes, checks that the patch moved exactly 298 ahead, and
 * returns the names of objects created meanwhile. The facts compare those names with the coins,
 * cars, ramps and pickups each level is expected to place, and also check lane-car dodging and a
 * trigger switch.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Only these five names count as pickups in the last fact; coins, cars and ramps made by the
    /// same jump are left out by Intersect.
    /// </summary>
    static readonly string[] Pickups = { "Magnet(Clone)", "Nitro(Clone)", "Stunt(Clone)", "InvisibleRush(Clone)", "Booster(Clone)" };

    // Plays until the patch jumps ahead; returns the names of what appeared in that frame.
    static List<string> NextJump(string patch)
    {
        // Snapshot taken before waiting; seen.Add later returns true only for objects not in it.
        // The result therefore holds everything created during the whole wait, not just in the
        // last frame, and counts distinct objects that share a name separately.
        var seen = new HashSet<GameObject>(EngineHost.Scene());
        float z = Obj(patch).transform.position.z;
        // At most 900 frames of 0.0167 s, about 15 s of play; if the patch never moves, the loop
        // simply ends and the next assert fails.
        for (int i = 0; i < 900 && Obj(patch).transform.position.z == z; i++) Play("wait 0.0167");
        Assert.Equal(z + 298, Obj(patch).transform.position.z);
        return EngineHost.Scene().Where(seen.Add).Select(g => g.name).ToList();
    }

    [Fact]
    public void L1_PatchesJumpAheadInTurnAndFillTheRoadWithADiamondEveryThirdCycle()
    {
        Play("load Level 1");
        var player = Obj("FemaleSkaterWithBoardCustom").transform;
        var first = NextJump("patch_1");
        // Player z when patch_1 jumps; after that jump patch_2 must sit at exactly 149, and the
        // next jump comes with the player about 150 further, at 400 to 412.
        Assert.InRange(player.position.z, 250, 262);
        Assert.Equal(0, Obj("patch_2").transform.position.z - 149);
        // Ten distinct coin clones must be new after the first jump, along with one of each listed
        // car, enemy and ramp.
        Assert.Equal(10, first.Count(n => n == "Coin(Clone)"));
        foreach (var made in new[] { "Car1", "Car5", "enemyF1", "enemyH3", "Ramp1", "MCar1", "MCar3" })
            Assert.Contains(made + "(Clone)", first);

        var second = NextJump("patch_2");
        Assert.InRange(player.position.z, 400, 412);
        Assert.Equal(10, second.Count(n => n == "Coin(Clone)"));
        Assert.Contains("Ramp3(Clone)", second);
        // No diamond after two jumps. After a third and a fourth jump plus 6 s, Single requires
        // exactly one, lying on one of three x lanes compared exactly.
        Assert.DoesNotContain("Diamond(Clone)", EngineHost.Scene().Select(g => g.name));
        NextJump("patch_1");
        NextJump("patch_2");
        Play("wait 6");
        var diamond = EngineHost.Scene().Single(g => g.name == "Diamond(Clone)");
        Assert.Contains(diamond.transform.position.x, new[] { -1.12f, 0.02f, 1.12f });
    }

    [Fact]
    public void L2_LaneCarsDodgeWhatIsAheadShowTheIndicatorHoldWhenBoxedAndLeave()
    {
        // One frame in, MCar1's private targetPosition already differs from its lane x of -2.15
        // and one of its indicators is on.
        Play("load Level 1", "wait 0.0167");
        var car = Obj("MCar1");
        var ai = car.GetComponent<CarAIScript>();
        Assert.NotEqual(-2.15f, Field<float>(ai, "targetPosition"));
        Assert.True(car.transform.Find("LeftIndicator").gameObject.activeSelf || car.transform.Find("RightIndicator").gameObject.activeSelf);
        Play("wait 1");
        Assert.True(Mathf.Abs(car.transform.position.x + 2.15f) > 0.3f);
        // Precision 0 compares rounded to whole units, so z must round to 52 while x is more than
        // 0.3 off -2.15; one more second later the car is deactivated.
        Assert.Equal(52, car.transform.position.z, 0);
        Play("wait 1");
        Assert.False(car.activeSelf);

        // A fresh load with MCar2 and MCar3 placed at x -3.3 and -1, both at z 50. MCar1 then
        // keeps x -2.15 and stays within 0.1 of z 50 for two seconds.
        Play("load Level 1");
        Obj("MCar2").transform.position = new Vector3(-3.3f, 3.228f, 50);
        Obj("MCar3").transform.position = new Vector3(-1, 3.228f, 50);
        car = Obj("MCar1");
        Play("wait 1");
        Assert.Equal(-2.15f, car.transform.position.x);
        Play("wait 1");
        Assert.Equal(-2.15f, car.transform.position.x);
        Assert.Equal(50, car.transform.position.z, 0.1f);
    }

    [Fact]
    public void L3_TheSwitchMakesTheBoxATriggerWhileItIsSet()
    {
        Play("load Level 1", "wait 0.1");
        var box = Get<BoxCollider>("TriggerBox");
        Assert.False(box.isTrigger);
        // The switch is the static flag itself; each change must show on the box within 0.05 s of
        // play, in both directions.
        ColliderTriggerScript.triggerCheck = true;
        Play("wait 0.05");
        Assert.True(box.isTrigger);
        ColliderTriggerScript.triggerCheck = false;
        Play("wait 0.05");
        Assert.False(box.isTrigger);
    }

    [Fact]
    public void EachLevelPlacesOnlyThePickupsItAllows()
    {
        // For each level, the pickups expected among the objects new after the first patch_1 jump
        // and after the next patch_2 jump; an empty array means none of the five may appear.
        var rules = new Dictionary<string, (string[] first, string[] second)>
        {
            ["Level 1"] = (new string[0], new string[0]),
            ["Level 2"] = (new[] { "Magnet" }, new[] { "Magnet" }),
            ["Level 3"] = (new[] { "Stunt" }, new[] { "Magnet", "Stunt" }),
            ["Level 4"] = (new[] { "Booster" }, new[] { "Magnet", "Booster" }),
            ["Level 5"] = (new[] { "Stunt", "InvisibleRush" }, new[] { "Magnet", "Stunt", "InvisibleRush" }),
            ["Level 6"] = (new[] { "Stunt", "InvisibleRush", "Booster" }, new[] { "Magnet", "Nitro", "Stunt", "InvisibleRush", "Booster" }),
            ["Level Endless"] = (new[] { "Stunt", "Booster" }, new[] { "Magnet", "InvisibleRush" }),
        };
        foreach (var (level, (first, second)) in rules)
        {
            Play("load " + level);
            // Intersect drops repeats and both sides are sorted, so only which pickups appear is
            // checked, not how many or in what order.
            Assert.Equal(first.Select(p => p + "(Clone)").OrderBy(p => p), NextJump("patch_1").Intersect(Pickups).OrderBy(p => p));
            Assert.Equal(second.Select(p => p + "(Clone)").OrderBy(p => p), NextJump("patch_2").Intersect(Pickups).OrderBy(p => p));
        }
    }
}

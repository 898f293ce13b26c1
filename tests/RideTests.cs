/*
 * Rides the BikeRacing scene with typed commands and checks the player bike's speed, steering,
 * HUD, traffic, pickups, fuel, crashes, pause, track choice and effects. Most facts load the scene
 * and wait a few seconds so the bike is moving. They then move objects by hand, with PlaceCar for
 * a pooled lane car near the bike and SteerOnto for an item just ahead. Finally they read
 * positions, components, statics such as PlayerBike_Script.CurrentSpeed or
 * PowerScript.digitalFuel, and the lines the host prints.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RideTests : GameTest
{
    /// <summary>
    /// Transform.Find with a plain name looks only at direct children of the bike, so deeper parts
    /// are reached by chaining Find, as R1 does for tyre_b.
    /// </summary>
    static Transform Part(string name) => Bike.transform.Find(name);
    /// <summary>
    /// Scene lists inactive objects too, so All counts clones whether shown or not.
    /// </summary>
    static GameObject[] All(string name) => EngineHost.Scene().Where(g => g.name == name).ToArray();

    // The player steers onto an item lying ahead.
    static void SteerOnto(GameObject item, float ahead) =>
        item.transform.position = Bike.transform.position + new Vector3(0, 1, ahead);

    [Fact]
    public void R1_TheBikeSpeedsUpSteersLeansBrakesAndShiftsGears()
    {
        // On a fresh save only HayabusaBike is shown among the four bikes; its sound and spark
        // children start off.
        Play("load BikeRacing", "wait 0.05");
        Assert.Equal(new[] { "HayabusaBike" }, new[] { "HarleyVRodDef", "HarleyVRodRed", "HayabusaBike", "HayabusaBikeBlue" }.Where(Shown));
        Assert.False(Part("Sound").gameObject.activeSelf);
        Assert.False(Part("Spark").gameObject.activeSelf);

        // After 3 s the integer speed must be 95 to 110, and both speed labels show it as plain
        // text.
        Play("wait 3");
        var script = Bike.GetComponent<PlayerBike_Script>();
        Assert.InRange(PlayerBike_Script.CurrentSpeed, 95, 110);
        Assert.Equal(PlayerBike_Script.CurrentSpeed.ToString(), Text("SpeedShow"));
        Assert.Equal(Text("SpeedShow"), Text("LeftSpeedShow"));
        Assert.True(Part("Sound").gameObject.activeSelf);
        Assert.True(Part("Spark").gameObject.activeSelf);
        Assert.True(script.CurrentGear > 0);
        Assert.True(Bike.GetComponent<AudioSource>().pitch > 1);
        // The camera must sit behind the bike (smaller z) and above it.
        var camera = GameObject.Find("Camera").transform.position;
        Assert.True(camera.z < Bike.transform.position.z && camera.y > Bike.transform.position.y);
        // tyre_b hangs under the back wheel, which hangs under the front wheel in this hierarchy;
        // its local rotation must have moved from identity.
        Assert.NotEqual(Quaternion.identity, Part("hayabusa_frontwheel").Find("hayabusa_backwheel").Find("tyre_b").localRotation);

        float x = Bike.transform.position.x;
        // Full right axis for a second: x grows by over a metre, both steering parts roll below
        // -0.1, and eulerAngles.z of 300 to 350 means a lean of 10 to 60 degrees.
        Play("axis 1", "wait 1");
        Assert.True(Bike.transform.position.x > x + 1);
        Assert.True(Part("SteeringWheel").rotation.z < -0.1f);
        Assert.True(Part("RightSteeringWheel").rotation.z < -0.1f);
        Assert.InRange(Bike.transform.eulerAngles.z, 300, 350);
        // A tilt of -0.5 with the axis at 0 must give a front steer angle of -1.1, to three
        // decimals.
        Play("axis 0", "tilt -0.5", "wait 0.1");
        Assert.Equal(-1.1f, script.FrontWheel.steerAngle, 3);

        int speed = PlayerBike_Script.CurrentSpeed;
        // A touch at 400,240 held for a second drops the speed by more than 5. Released, and with
        // a touch at 10,10, the speed climbs back above that mark.
        Play("tilt 0", "touch 400 240", "wait 1");
        Assert.True(PlayerBike_Script.CurrentSpeed < speed - 5);
        Play("untouch", "touch 10 10", "wait 1");
        Assert.True(PlayerBike_Script.CurrentSpeed > speed - 5);
    }

    [Fact]
    public void R2_PassedTilesMoveAheadWithOneRoadsideProp()
    {
        var props = new[] { "Bridge", "Banner", "SpeedLimit", "SpeedLimitRight", "MooseWarning", "MooseWarningRight", "WoodFences", "WoodFencesRight" };
        Play("load BikeRacing", "wait 3");
        // After 3 s exactly one roadside prop is at z 1107; 6 s later it is one at 1655.
        Assert.Single(props, p => Obj(p).transform.position.z == 1107);
        Play("wait 6");
        // 548.6 + 1097.2 = 1645.8, checked to two decimals.
        Assert.Equal(548.6f + 1097.2f, Obj("HighwayTile1").transform.position.z, 2);
        Assert.Single(props, p => Obj(p).transform.position.z == 1655);

        var script = Bike.GetComponent<PlayerBike_Script>();
        var textures = new HashSet<string>();
        for (int i = 0; i < 200; i++)
        {
            // SetTrackElements is called directly for 200 values. Whenever the Banner lands at
            // that value plus 10, the welcome texture is recorded, and exactly three different
            // textures must turn up.
            script.SetTrackElements(5000 + i);
            if (Obj("Banner").transform.position.z == 5010 + i) textures.Add(Obj("welcome").GetComponent<Renderer>().material.mainTexture.name);
        }
        Assert.Equal(new[] { "AnchorLogo", "BikeRacing", "CarRacing" }, textures.OrderBy(t => t));
    }

    [Fact]
    public void R3_TrafficIsPlacedAheadByTheSpeedBandAndScriptedCarsSpawnWhenSlow()
    {
        // With the brake touch held, one PhysicsCar is at z 50 in the first frame. PhysicsCar2
        // appears between 4.95 and 5.15 s at x 238, and 5 s later there are two PhysicsCars and no
        // truck.
        Play("load BikeRacing", "touch 400 240", "wait 0.05");
        Assert.Equal(50, All("PhysicsCar(Clone)").Single().transform.position.z, 0);
        Play("wait 4.9");
        Assert.Empty(All("PhysicsCar2(Clone)"));
        Play("wait 0.2");
        Assert.Equal(238, All("PhysicsCar2(Clone)").Single().transform.position.x, 1);
        Play("wait 5");
        Assert.Equal(2, All("PhysicsCar(Clone)").Length);
        Assert.Empty(All("PhysicsTruck(Clone)"));

        // Once released, lane traffic (AccordCar or Truck clones) is searched frame by frame until
        // one shows more than 400 ahead.
        Play("untouch");
        GameObject ahead = null, side = null;
        float placedAt = 0;
        for (int i = 0; i < 900 && ahead == null; i++)
        {
            Play("wait 0.0167");
            var placed = EngineHost.Scene().Where(g => g.activeInHierarchy && (g.name == "AccordCar(Clone)" || g.name == "Truck(Clone)")).ToList();
            placedAt = Bike.transform.position.z;
            // ahead and side are taken from the same frame, the first in which a car is beyond
            // 400. The far one must be about 500 ahead and the one at x 267 or more about 300
            // ahead.
            ahead = placed.FirstOrDefault(g => g.transform.position.z > placedAt + 400);
            side = placed.FirstOrDefault(g => g.transform.position.x >= 267);
        }
        Assert.InRange(ahead.transform.position.z - placedAt, 495, 505);
        Assert.InRange(side.transform.position.z - placedAt, 295, 305);
    }

    [Fact]
    public void R4_LaneCarsDriveBlinkTurnPayANearPassOnceAndLeave()
    {
        Play("load BikeRacing", "wait 3");
        // The car is placed 5 to the left and 600 ahead in normal direction, then told to turn
        // right.
        var car = PlaceCar(-5, 600);
        var ai = car.GetComponent<AccordAIScript>();
        ai.setPosition(CarDirection.Right);
        var right = car.transform.Find("RightIndicator").GetComponent<Renderer>();
        float z = car.transform.position.z;
        var blinks = new HashSet<bool>();
        // Sixty frames of 0.0167 s is about 1 s. The car moves 58 in z, and the right indicator is
        // seen both on and off, which gives the 2 values checked below.
        for (int i = 0; i < 60; i++) { Play("wait 0.0167"); blinks.Add(right.enabled); }
        Assert.Equal(58, car.transform.position.z - z, 0);
        Assert.Equal(2, blinks.Count);
        // Still at x 242 after that second; it is past 243 only after 6.5 s more.
        Assert.Equal(242, car.transform.position.x, 1);
        Play("wait 6.5");
        Assert.True(car.transform.position.x > 243);

        // A car 0.2 ahead and 5 to the left makes a near pass. It pays 3 coins, held in memory and
        // saved, and GameControl.Speed reads 105. The car stays active for 0.5 s and is gone 2 s
        // later without paying again.
        var other = PlaceCar(-5, 0.2f);
        float coins = HarleyVRodDef.coinsGamePlay;
        Play("wait 0.5");
        Assert.Equal(coins + 3, HarleyVRodDef.coinsGamePlay);
        Assert.Equal(coins + 3, PlayerPrefs.GetFloat(GameControl.COINS_KEY));
        Assert.Equal(105, GameControl.Speed);
        Assert.True(other.activeSelf);
        Play("wait 2");
        Assert.False(other.activeSelf);
        Assert.Equal(coins + 3, HarleyVRodDef.coinsGamePlay);

        // Reused further on, the car covers distanceToCover again before it turns.
        other.transform.position = Bike.transform.position + new Vector3(-5, 1, 600);
        other.GetComponent<AccordAIScript>().setPosition(CarDirection.Right);
        Play("wait 1.5");
        Assert.Equal(242, other.transform.position.x, 1);
    }

    [Fact]
    public void R5_ThePhysicsCarDrivesSteersBrakesLocksAndIsReused()
    {
        // With the brake held, the PhysicsCar drives by wheel torque: z velocity over 10 after 2 s
        // with 50 on the front-left motor, and a speed of 70 to 81 after 8 s more.
        Play("load BikeRacing", "touch 400 240", "wait 2");
        var car = All("PhysicsCar(Clone)").Single();
        var ai = car.GetComponent<AccordAI_Script>();
        var body = car.GetComponent<Rigidbody>();
        Assert.True(body.velocity.z > 10);
        Assert.Equal(50, ai.FrontLeftWheel.motorTorque);
        Play("wait 8");
        Assert.InRange(body.velocity.magnitude, 70, 81);

        // Told to turn right, PhysicsCar2 holds x 238 for 2 s and passes 238.5 within 3 s more.
        var car2 = All("PhysicsCar2(Clone)").First();
        car2.GetComponent<AccordAI_Script>().setPosition(CarDirection.Right);
        Play("wait 2");
        Assert.Equal(238, car2.transform.position.x, 1);
        Play("wait 3");
        Assert.True(car2.transform.position.x > 238.5f);
        // The engine yaws a steering car; the upright fix keeps that heading.
        car2.transform.rotation = Quaternion.Euler(0, 3, 0);
        Play("wait 0.05");
        Assert.Equal(3, car2.transform.eulerAngles.y, 1);

        car.transform.position = Bike.transform.position;
        Play("wait 0.05");
        // After the car is moved onto the bike, its constraints are FreezePositionY |
        // FreezeRotationX, that is 4 | 16 = 20.
        Assert.Equal(RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX, body.constraints);
        // setPosition(Normal) clears the constraints and the velocity at once; a second later the
        // car is driving forward again.
        ai.setPosition(CarDirection.Normal);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.Equal(0, body.velocity.magnitude);
        Play("wait 1");
        Assert.True(body.velocity.z > 5);

        // Collider1, placed 40 ahead of the car and 2 up, makes it brake with 50 on the front-left
        // wheel.
        Obj("Collider1").transform.position = car.transform.position + new Vector3(0, 2, 40);
        Play("wait 0.05");
        Assert.Equal(50, ai.FrontLeftWheel.brakeTorque);
        float torque = ai.FrontRightWheel.motorTorque;
        // setSpeed(true) sets 30 of brake on the front-right wheel and cuts its motor torque to
        // 40%, so 50 would become 20. setSpeed(false) takes the brake off again.
        ai.setSpeed(true);
        Assert.Equal(30, ai.FrontRightWheel.brakeTorque);
        Assert.Equal(torque * 0.4f, ai.FrontRightWheel.motorTorque, 3);
        ai.setSpeed(false);
        Assert.Equal(0, ai.FrontRightWheel.brakeTorque);

    }

    [Fact]
    public void R6_ABoosterRaisesTorqueThenAddsDragAndEndsTenSecondsLater()
    {
        Play("load BikeRacing", "wait 3");
        var booster = All("Booster(Clone)").First();
        var script = Bike.GetComponent<PlayerBike_Script>();
        // The torque is set to 500 by hand, so the boost must read exactly 1000; boostCheck is set
        // before the pickup.
        script.EngineTorque = 500;
        CollisionFalseScript.boostCheck = true;
        // The booster, dropped 3 ahead and 1 up, is taken within 0.1 s. All includes inactive
        // objects, so it must be destroyed, not just hidden.
        SteerOnto(booster, 3);
        Play("wait 0.1");
        Assert.Equal(1000, script.EngineTorque);
        Assert.DoesNotContain(booster, All("Booster(Clone)"));
        // At 4.1 s the torque is back to 500 and drag is 0.25. Drag is 0 by 6.1 s, and boostCheck
        // stays set until some time between 6.1 and 10.1 s.
        Play("wait 4");
        Assert.Equal(500, script.EngineTorque);
        Assert.Equal(0.25f, Bike.GetComponent<Rigidbody>().drag);
        Play("wait 2");
        Assert.Equal(0, Bike.GetComponent<Rigidbody>().drag);
        Assert.True(CollisionFalseScript.boostCheck);
        Play("wait 4");
        Assert.False(CollisionFalseScript.boostCheck);
    }

    [Fact]
    public void R7_ACrashHandsTheBikesMotionToTheRagdollAndDetachesTheCameras()
    {
        Play("load BikeRacing", "wait 3");
        // Velocity and rider position are read before the crash and compared with the ragdoll
        // afterwards.
        var velocity = Bike.GetComponent<Rigidbody>().velocity;
        var cameras = new[] { GameObject.Find("Camera"), GameObject.Find("Camera2") };
        var rider = Part("character").position;
        Play("tap HayabusaBike crashBike");
        var ragdoll = All("HayabusaRagdoll(Clone)").Single();
        Assert.True(ragdoll.activeSelf);
        Assert.Equal(rider.z, ragdoll.transform.position.z, 0);
        var limbs = ragdoll.GetComponentsInChildren(typeof(Rigidbody)).Cast<Rigidbody>().ToList();
        Assert.Equal(4, limbs.Count);
        // Of the four ragdoll bodies, the three after the first must move at half the bike's z
        // velocity.
        Assert.All(limbs.Skip(1), l => Assert.Equal(velocity.z * 0.5f, l.velocity.z, 0));
        // Both cameras are unparented, and Camera2 now follows the ragdoll; the bike loses its
        // script and its rider model is hidden.
        Assert.All(cameras, c => Assert.Null(c.transform.parent));
        Assert.Same(ragdoll.transform, cameras[1].GetComponent<CameraSmoothFollow>().target);
        Assert.Null(Bike.GetComponent<PlayerBike_Script>());
        Assert.False(Part("character").gameObject.activeSelf);
        Play("wait 1");
        Assert.DoesNotContain(EngineHost.Printed, l => l.StartsWith("[exception]"));
    }

    [Fact]
    public void R8_TheHudShowsDistanceCoinsAndBestScoreAndBlinksTheArrows()
    {
        // After 12 s the score reads 1 and is saved as the best. The coin label equals the static
        // count, which must be at least 10.
        Play("load BikeRacing", "wait 12");
        Assert.Equal("1", Text("Score"));
        Assert.Equal(HarleyVRodDef.coinsCount.ToString(), Text("Coins"));
        Assert.True(HarleyVRodDef.coinsCount >= 10);
        Assert.Equal(1, PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY));

        // Over 40 frames at a tilt of 0.5, the right arrow is seen both on and off while the left
        // arrow stays lit. At tilt 0 the blinking script is off and the right arrow stays lit.
        Play("tilt 0.5");
        var seen = new HashSet<bool>();
        for (int i = 0; i < 40; i++) { Play("wait 0.0167"); seen.Add(Get<SpriteRenderer>("RightArrow").enabled); }
        Assert.Equal(2, seen.Count);
        Assert.True(Get<ArrowBlinking>("RightArrow").enabled);
        Assert.True(Get<SpriteRenderer>("LeftArrow").enabled);
        Play("tilt 0", "wait 0.1");
        Assert.False(Get<ArrowBlinking>("RightArrow").enabled);
        Assert.True(Get<SpriteRenderer>("RightArrow").enabled);

        Play("load MainMenu2", "wait 0.1");
        Assert.Equal("1", Text("Highscore"));
    }

    [Fact]
    public void R9_PickupsPayCoinsAskForRowsShieldTheBikeAndRefillFuel()
    {
        // After 4 s, ten coins are shown and saved, and some coin clone lies at x 259.
        Play("load BikeRacing", "wait 4");
        Assert.Equal("10", Text("Coins"));
        Assert.Equal(10f, PlayerPrefs.GetFloat(GameControl.COINS_KEY));
        Assert.Contains(All("Coin(Clone)"), c => c.transform.position.x == 259);

        // Waits up to 1200 frames, about 20 s, for a shield to exist; Single below then requires
        // exactly one.
        for (int i = 0; i < 1200 && All("Shield(Clone)").Length == 0; i++) Play("wait 0.0167");
        // A car is placed 120 ahead in the bike's lane. Taking the shield disables its collider,
        // no crash follows within 3 s, and the shield ends between 3.1 and 5.1 s.
        var car = PlaceCar(0, 120);
        SteerOnto(All("Shield(Clone)").Single(), 2);
        Play("wait 0.1");
        Assert.True(CollisionFalseScript.shieldCheck);
        Assert.False(car.GetComponent<Collider>().enabled);
        Play("wait 3");
        Assert.False(HarleyVRodDef.CrushCheck);
        Play("wait 2");
        Assert.False(CollisionFalseScript.shieldCheck);

        // The 0.1 s wait lets cans be placed, since R11 shows that fuel at 30 or less places them;
        // a can dropped 2 ahead then refills to 100.
        PowerScript.digitalFuel = 25;
        Play("wait 0.1");
        SteerOnto(All("FuelCan(Clone)").First(), 2);
        Play("wait 0.1");
        Assert.Equal(100, PowerScript.digitalFuel, 0);
    }

    [Fact]
    public void R10_CoinRowsCycleThreeLanesWithBoostersAndShieldsOnEverySecondRow()
    {
        // For 1800 frames, about 30 s, each new CoinLast clone marks a row. The row's x is
        // recorded, along with whether a shield or booster was created in that same frame.
        Play("load BikeRacing");
        var seen = new HashSet<GameObject>();
        var rows = new List<(float x, bool shield, bool booster)>();
        for (int i = 0; i < 1800; i++)
        {
            Play("wait 0.0167");
            var made = EngineHost.Scene().Where(seen.Add).ToList();
            var last = made.FirstOrDefault(g => g.name == "CoinLast(Clone)");
            if (last != null) rows.Add((last.transform.position.x, made.Any(g => g.name == "Shield(Clone)"), made.Any(g => g.name == "Booster(Clone)")));
        }
        Assert.True(rows.Count >= 12);
        for (int i = 0; i < rows.Count; i++)
        {
            // Rows cycle through x 247, 259, 235. A booster comes with rows 0, 6, 12 and so on,
            // and a shield with rows 4, 10, 16 and so on.
            Assert.Equal(new[] { 247f, 259f, 235f }[i % 3], rows[i].x);
            Assert.Equal(i % 6 == 0, rows[i].booster);
            Assert.Equal(i % 6 == 4, rows[i].shield);
        }
        // No coin clone may be left more than 16 behind the bike.
        float z = Bike.transform.position.z;
        Assert.All(EngineHost.Scene().Where(g => g.name.StartsWith("Coin") && g.name.EndsWith("(Clone)")), c => Assert.True(c.transform.position.z > z - 16));
    }

    [Fact]
    public void R11_FuelDrainsPlacesRefillsAtThirtyWarnsAtTenAndRunsOut()
    {
        Play("load BikeRacing", "wait 5");
        // About 1.5 fuel per second drains: 100 down to 92 or 93 in 5 s.
        Assert.InRange(PowerScript.digitalFuel, 92, 93);
        PowerScript.InputCheck1 = false;
        // 30.01 places no cans and exactly 30 does, so the limit is inclusive. Ten cans appear at
        // x 265 with the FuelAhead notice, which is gone within 2.6 s.
        PowerScript.digitalFuel = 30.01f;
        Play("wait 0.1");
        Assert.Empty(All("FuelCan(Clone)"));
        PowerScript.digitalFuel = 30;
        Play("wait 0.1");
        var cans = All("FuelCan(Clone)");
        Assert.Equal(10, cans.Length);
        Assert.All(cans, c => Assert.Equal(265, c.transform.position.x));
        Assert.True(Shown("FuelAhead"));
        Play("wait 2.5");
        Assert.False(Shown("FuelAhead"));
        Assert.False(Shown("FuelSound"));

        // At 10 the fuel warning sound shows, and no more cans are added, so there are still ten.
        PowerScript.digitalFuel = 10;
        Play("wait 0.1");
        Assert.True(Shown("FuelSound"));
        Assert.Equal(10, All("FuelCan(Clone)").Length);

        PowerScript.InputCheck1 = true;
        // At roughly 1.5 a second, 10 runs out in about 7 s. Then the engine sound is off but no
        // dialog shows. 2.5 s later the ad panel shows, fuel is back at 100 and the sound is on.
        Play("wait 7");
        Assert.Equal(0, PowerScript.digitalFuel);
        Assert.False(Part("EngineSound").GetComponent<AudioSource>().enabled);
        Assert.False(Shown("FuelDialog"));
        Play("wait 2.5");
        Assert.True(Shown("AdPanel"));
        Assert.Equal(100, PowerScript.digitalFuel, 0);
        Assert.True(Part("EngineSound").GetComponent<AudioSource>().enabled);
        Assert.False(Shown("FuelSound"));
    }

    [Fact]
    public void R12_ACrashSilencesTheBikeThenRevivesTwiceAndFailsTheThirdTime()
    {
        Play("load BikeRacing", "wait 4");
        var engine = Part("EngineSound").GetComponent<AudioSource>();
        for (int crash = 1; crash <= 2; crash++)
        {
            // A car 3 ahead in the lane crashes the bike: crash panel, engine silenced, spark
            // muted, whoosh printed. After 2.5 s the ad panel replaces the game and crash panels
            // and fuel is set from 50 back to 100.
            PlaceCar(0, 3);
            Play("wait 0.1");
            Assert.True(Shown("CrashPanel"));
            Assert.False(engine.enabled);
            Assert.True(Part("SideSparkRight").GetComponent<AudioSource>().mute);
            Assert.True(Printed("[sound] whoosh"));
            PowerScript.digitalFuel = 50;
            Play("wait 2.5");
            Assert.True(Shown("AdPanel"));
            Assert.False(Shown("GameParent"));
            Assert.False(Shown("CrashPanel"));
            Assert.True(engine.enabled);
            Assert.Equal(100, PowerScript.digitalFuel, 0);
            Play("wait 1");
        }
        // References are taken before the third crash and read after the scene has become AdScene.
        var failed = Obj("FailedDialog");
        var score = Get<UnityEngine.UI.Text>("FailedScore");
        PlaceCar(0, 3);
        Play("wait 2.6");
        Assert.Equal("AdScene", Application.loadedLevelName);
        Assert.True(failed.activeSelf);
        // The failed score is the distance static followed by Km, and the volume is 0.
        Assert.Equal(HarleyVRodDef.distance + "Km", score.text);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void R13_PauseFreezesAndMutesUntilResumedButNotDuringACrash()
    {
        // Escape at 2 s pauses: panel shown, game UI hidden, time scale and volume 0, three ad
        // lines printed. The bike does not move during a 1 s wait.
        Play("load BikeRacing", "wait 2", "key Escape");
        Assert.True(Shown("PausePanel"));
        Assert.False(Shown("GameUI"));
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.True(Printed("[ads] heyzap") && Printed("[ads] native ad large") && Printed("[ads] banner"));
        float z = Bike.transform.position.z;
        Play("wait 1");
        Assert.Equal(z, Bike.transform.position.z);
        Play("key Escape");
        Assert.False(Shown("PausePanel"));
        Assert.True(Shown("GameUI"));
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));

        // The pause and resume buttons set the same time scale and volume as Escape does.
        Play("tap Controller PauseFunc");
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Play("tap Controller ResumeFunc");
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Assert.False(Shown("PausePanel"));

        // After a crash, Escape neither opens the pause panel nor stops time.
        PlaceCar(0, 3);
        Play("wait 0.1", "key Escape");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1f, Time.timeScale);

        // Restart loads BikeRacing again, so two scene lines in all; the first comes from the
        // initial load.
        Play("tap Controller RestartFunc", "wait 0.1");
        Assert.Equal(2, EngineHost.Printed.Count(l => l == "[scene] BikeRacing"));
        Play("tap Controller MenuFunc", "wait 0.1");
        Assert.Equal("MainMenu2", Application.loadedLevelName);
    }

    [Fact]
    public void R14_TheChosenTrackShowsItsPatchesAndHidesHighwayScenery()
    {
        // The island choice shows only the island patches, uses the IslandSky skybox and turns off
        // the highway scenery renderer. The city choice shows only city patches, and the highway
        // choice shows no patches and keeps the scenery on.
        Play("wait 0.1", "tap TrackSelect IslandCheckFunc", "load BikeRacing", "wait 0.1");
        Assert.Equal((false, false, true, true), (Shown("CityPatch1"), Shown("CityPatch2"), Shown("IslandPatch1"), Shown("IslandPatch2")));
        Assert.Equal("IslandSky", RenderSettings.skybox.name);
        Assert.False(Get<Renderer>("HighwayScenery").enabled);

        Play("load MainMenu2", "wait 0.1", "tap TrackSelect CityCheckFunc", "load BikeRacing", "wait 0.1");
        Assert.Equal((true, true, false, false), (Shown("CityPatch1"), Shown("CityPatch2"), Shown("IslandPatch1"), Shown("IslandPatch2")));
        Assert.False(Get<Renderer>("HighwayScenery").enabled);

        Play("load MainMenu2", "wait 0.1", "tap TrackSelect HighWayFunc", "load BikeRacing", "wait 0.1");
        Assert.Equal((false, false, false, false), (Shown("CityPatch1"), Shown("CityPatch2"), Shown("IslandPatch1"), Shown("IslandPatch2")));
        Assert.True(Get<Renderer>("HighwayScenery").enabled);
    }

    [Fact]
    public void R15_EffectsFadeScrollAndRandomizeTheirAnimations()
    {
        Play("load BikeRacing", "wait 0.5");
        // At 0.5 s, _AllPower is 2 - 6 * 0.5 = -1, within 0.05.
        Assert.Equal(2 - 6 * 0.5f, Get<Renderer>("RimFader").material.floats["_AllPower"], 0.05f);
        var scroller = Get<Renderer>("UVScroller");
        // Only the second material's main texture offset moves, to y 0.25 at 0.5 s; the first
        // material has no offsets at all.
        Assert.Equal(0.25f, scroller.materials[1].offsets["_MainTex"].y, 0.01f);
        Assert.Empty(scroller.materials[0].offsets);

        var random = Get<Animation>("AnimRandomizer");
        // Exactly one of the two clips is playing, at a random speed of 0.7 to 1.5 that is not 1;
        // the Idle clip's speed follows the same rule.
        var clip = new[] { "Wave", "Jump" }.Single(random.IsPlaying);
        Assert.InRange(random[clip].speed, 0.7f, 1.5f);
        Assert.NotEqual(1, random[clip].speed);
        var speed = Get<Animation>("AnimSpeedRandomizer")["Idle"].speed;
        Assert.InRange(speed, 0.7f, 1.5f);
        Assert.NotEqual(1, speed);
    }

    [Fact]
    public void R16_TiltFiltersSmoothTheAccelerometer()
    {
        Play("load BikeRacing", "wait 0.1", "tilt 0.9");
        var script = Bike.GetComponent<PlayerBike_Script>();
        // The first call after a tilt of 0.9 moves one sixtieth of the way: 0.9 / 60 = 0.015.
        Assert.Equal(0.9f / 60, script.LowPassFilterAccelerometer().x, 4);
        // After 601 calls, the gap left is 0.9 * (59/60)^601, about 0.00004, so x lands between
        // 0.89 and 0.9.
        for (int i = 0; i < 600; i++) script.LowPassFilterAccelerometer();
        Assert.InRange(script.LowPassFilterAccelerometer().x, 0.89f, 0.9f);

        var smoothed = script.lowPassFilter(new Vector3(1, 2, 3), new Vector3(5, 5, 5), 0.8f, false);
        // With 0.8, the result is old + (new - old) * 0.2: 1 + 4 * 0.2 = 1.8, 2 + 3 * 0.2 = 2.6, 3
        // + 2 * 0.2 = 3.4. With the last argument true, the old value comes back unchanged.
        Assert.Equal((1.8f, 2.6f, 3.4f), (smoothed.x, smoothed.y, smoothed.z));
        Assert.Equal(new Vector3(1, 2, 3), script.lowPassFilter(new Vector3(1, 2, 3), new Vector3(5, 5, 5), 0.8f, true));
    }
}

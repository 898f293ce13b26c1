// Builds each scene in code, as the engine would load it: only the objects the scripts look up
// by name, wire in their fields or toggle. Art (textures, clips, models) is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The spawn point: the start marker and each bike are placed here, and each bike's
    /// BackCollider 15 units behind it in z.
    /// </summary>
    public static readonly Vector3 BikeStart = new Vector3(247, -38, 0);

    /// <summary>
    /// The order of adding gives the build index: MainMenu2 is 0, the scene Host.Start loads, Level
    /// 1 to Level 6 are 1 to 6, then Level Endless 7, StoreScene 8, BikeRacing 9 and AdScene 10.
    /// </summary>
    public static void Register()
    {
        EngineHost.AddScene("MainMenu2", MainMenu);
        for (int i = 1; i <= 6; i++) EngineHost.AddScene("Level " + i, Level);
        EngineHost.AddScene("Level Endless", Level);
        EngineHost.AddScene("StoreScene", Store);
        EngineHost.AddScene("BikeRacing", BikeRacing);
        // Ads returns its object, so it is wrapped in a lambda that drops the result to match the
        // void builders above.
        EngineHost.AddScene("AdScene", () => Ads());
    }

    /// <summary>
    /// Local position is zeroed after parenting, so a child starts at its parent's origin; callers
    /// that need a place chain At. The active flag is applied last, after the parent is set.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = Vector3.zero;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Sets the world position, not the local one, so for children the numbers are world
    /// coordinates, as with each bike's BackCollider.
    /// </summary>
    static GameObject At(this GameObject g, float x, float y, float z)
    {
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(this GameObject g) where T : Component => g.AddComponent<T>();

    /// <summary>
    /// Colliders are triggers unless trigger is false; the GameObject is returned so Make, Box and
    /// At chain.
    /// </summary>
    static GameObject Box(this GameObject g, float x, float y, float z, bool trigger = true)
    {
        var box = g.Add<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return g;
    }

    static Text Label(string name, Transform parent = null) => Make(name, parent).Add<Text>();
    static AudioClip Clip(string name) => new AudioClip { name = name };
    static Material Look(string name) => new Material { name = name };

    /// <summary>
    /// Every scene except the level scenes gets an AdsManager through this; AdScene holds only this
    /// object.
    /// </summary>
    static GameObject Ads()
    {
        var ads = Make("AdsManager");
        ads.Add<AdsManager>();
        return ads;
    }

    /// <summary>
    /// The AudioSource is added before PlaySound because each PlaySound method plays through
    /// GetComponent&lt;AudioSource&gt;() on the same object.
    /// </summary>
    static void Sound()
    {
        var g = Make("PlaySound");
        g.Add<AudioSource>();
        var s = g.Add<PlaySound>();
        s.buttonSound = Clip("button");
        s.laserFire = Clip("laser_fire");
        s.laserImpact = Clip("laser_impact");
        s.whoosh = Clip("whoosh");
    }

    /// <summary>
    /// MainMenuScript and EnvoCheckScript are given the same objects (the track panel, its highway
    /// buttons, the settings, coins and other-canvas objects), so what one shows or hides is what
    /// the other sees. Objects made inactive start hidden.
    /// </summary>
    static void MainMenu()
    {
        var ads = Ads();
        Sound();
        var m = Make("Menu").Add<MainMenuScript>();
        m.Highscore = Label("Highscore");
        m.btnSoundOn = Make("BtnSoundOn");
        m.btnSoundOff = Make("BtnSoundOff", null, false);
        m.MenuObjects = Make("MenuObjects");
        m.QuitDialog = Make("QuitDialog", null, false);
        m.selectionMode = Make("SelectionMode", null, false);
        m.buyCoins = Make("CoinsPanel", null, false);
        m.SettingDia = Make("SettingsPanel", null, false);
        m.otherCanvas = Make("OtherCanvas");
        m.loadingPanel = Make("LoadingPanel", null, false);
        m.AdsGO = ads;
        // The panel starts inactive, so its children, though active themselves, stay hidden until
        // the panel is shown.
        var panel = Make("TrackPanel", null, false).transform;
        m.envoSelDia = panel.gameObject;
        m.highwaySel = Make("HighwaySel", panel);
        m.highwayUnsel = Make("HighwayUnsel", panel);

        var e = Make("TrackSelect").Add<EnvoCheckScript>();
        e.SelectionEnvo = panel.gameObject;
        e.CitySel = Make("CitySel", panel);
        e.CityUnsel = Make("CityUnsel", panel);
        e.islandSel = Make("IslandSel", panel);
        e.islandUnsel = Make("IslandUnsel", panel);
        e.cityLocked = Make("CityLocked", panel);
        e.ilandLocked = Make("IslandLocked", panel);
        e.highwaySel = m.highwaySel;
        e.highwayUnsel = m.highwayUnsel;
        e.savedCoinsText = Label("SavedCoins");
        e.settingDia = m.SettingDia;
        e.otherCanvas = m.otherCanvas;
        e.coinsPanel = m.buyCoins;
        e.notEnoughCoisDia = Make("NotEnoughCoins", null, false);
    }

    /// <summary>
    /// Each store bike is put at z = 5 and gets a BikeRotation; Move's buy, select, shield and
    /// dialog objects start inactive.
    /// </summary>
    static void Store()
    {
        Ads();
        Sound();
        var mv = Make("Store").Add<Move>();
        GameObject Bike(string name)
        {
            var b = Make(name).At(0, 0, 5);
            b.Add<BikeRotation>();
            return b;
        }
        mv.cube1 = Bike("Bike1");
        mv.cube2 = Bike("Bike2");
        mv.cube3 = Bike("Bike3");
        mv.sel1 = Make("Sel1");
        mv.sel2 = Make("Sel2");
        mv.sel3 = Make("Sel3");
        mv.info1 = Make("Info1");
        mv.info2 = Make("Info2");
        mv.info3 = Make("Info3");
        mv.price2 = Make("Price2");
        mv.price3 = Make("Price3");
        mv.buy2 = Make("Buy2", null, false);
        mv.buy3 = Make("Buy3", null, false);
        mv.leftButton = Make("LeftButton");
        mv.rightButton = Make("RightButton");
        mv.amountText = Label("Amount");
        mv.select = Make("SelectButton", null, false);
        mv.start = Make("StartButton");
        mv.availableTag = Make("Available");
        mv.bike2StartSheild = Make("Bike2Shield", null, false);
        mv.bike3StartSheild = Make("Bike3Shield", null, false);
        mv.notEnoughCoisDia = Make("NotEnoughCoins", null, false);
        mv.coinsPanel = Make("CoinsPanel", null, false);
        mv.loadingScreen = Make("LoadingScreen", null, false);
    }

    // The gameplay HUD that every bike and the controller share.
    class Hud
    {
        /// <summary>
        /// Field initialisers run in declaration order before the constructor body, so each Label
        /// and Make call runs once per Hud, and failed already exists when the constructor parents
        /// the result labels under it.
        /// </summary>
        public Text speed = Label("SpeedShow"), leftSpeed = Label("LeftSpeedShow"), score = Label("Score"), score1 = Label("Score1"),
            coins = Label("Coins"), coins1 = Label("Coins1");
        /// <summary>
        /// start is the StartPoint marker at BikeStart, later handed to each bike as
        /// HarleyVRodDef.target.
        /// </summary>
        public GameObject gameUi = Make("GameUI"), pause = Make("PausePanel", null, false), failed = Make("FailedDialog", null, false),
            crash = Make("CrashPanel", null, false), fuel = Make("FuelDialog"), fuelSound = Make("FuelSound", null, false),
            fuelAhead = Make("FuelAhead", null, false), shield = Make("ShieldEffect", null, false), gameParent = Make("GameParent"),
            adPanel = Make("AdPanel", null, false), start = Make("StartPoint").At(BikeStart.x, BikeStart.y, BikeStart.z);
        public Text failedScore, failedCoins, best;
        public Transform rightArrow = Arrow("RightArrow"), leftArrow = Arrow("LeftArrow");

        public Hud()
        {
            failedScore = Label("FailedScore", failed.transform);
            failedCoins = Label("FailedCoins", failed.transform);
            best = Label("BestScore", failed.transform);
        }

        /// <summary>
        /// ArrowBlinking starts disabled, so the arrow stays steady until something enables the
        /// script; it needs the SpriteRenderer added just before, which its Update toggles.
        /// </summary>
        static Transform Arrow(string name)
        {
            var g = Make(name);
            g.Add<SpriteRenderer>();
            g.Add<ArrowBlinking>().enabled = false;
            return g.transform;
        }
    }

    /// <summary>
    /// A traffic template: a trigger box 2 by 2 by length tagged Traffic, with the given AI script.
    /// CollisionFalseScript switches that box off while the bike has a shield or boost. The coins
    /// clip goes to AccordAIScript when that is the script, otherwise to TruckAIScript.
    /// </summary>
    static GameObject Traffic(string name, Type script, float length)
    {
        var g = Make(name, null, true, "Traffic").Box(2, 2, length);
        g.AddComponent(script);
        g.Add<CollisionFalseScript>();
        g.Add<Animation>();
        g.Add<AudioSource>();
        Make("RightIndicator", g.transform).Add<Renderer>();
        Make("LeftIndicator", g.transform).Add<Renderer>();
        if (script == typeof(AccordAIScript)) g.GetComponent<AccordAIScript>().coinsSound = Clip("coins");
        else g.GetComponent<TruckAIScript>().coinsSound = Clip("coins");
        return EngineHost.Prefab(g);
    }

    /// <summary>
    /// Unlike Traffic, a solid box with a Rigidbody of mass 10 and two front WheelColliders handed
    /// to AccordAI_Script; its Transform is what the bikes receive.
    /// </summary>
    static Transform PhysicsCar(string name)
    {
        var g = Make(name, null, true, "Traffic").Box(2, 2, 4, false);
        g.Add<Rigidbody>().mass = 10;
        var ai = g.Add<AccordAI_Script>();
        g.Add<CollisionFalseScript>();
        ai.FrontLeftWheel = Make("FrontLeftWheel", g.transform).Add<WheelCollider>();
        ai.FrontRightWheel = Make("FrontRightWheel", g.transform).Add<WheelCollider>();
        return EngineHost.Prefab(g).transform;
    }

    /// <summary>
    /// Pickups differ only in name and tag; each is a 1 by 1 by 1 trigger.
    /// </summary>
    static GameObject Pickup(string name, string tag) => EngineHost.Prefab(Make(name, null, true, tag).Box(1, 1, 1));

    /// <summary>
    /// A root Rigidbody with Head, Body and Legs children, each with its own Rigidbody; the
    /// template is stored in EngineHost.Assets under the ragdoll's name, for lookup by that name.
    /// </summary>
    static void Ragdoll(string name)
    {
        var g = Make(name);
        g.Add<Rigidbody>();
        foreach (var limb in new[] { "Head", "Body", "Legs" })
            Make(limb, g.transform).Add<Rigidbody>();
        EngineHost.Assets[name] = EngineHost.Prefab(g);
    }

    /// <summary>
    /// The race scene: HUD, highway tiles, traffic and prop templates, the controller, and four
    /// bikes that all share them.
    /// </summary>
    static void BikeRacing()
    {
        Ads();
        Sound();
        foreach (var name in new[] { "OutlawHelmetRagdoll", "HayabusaRagdoll", "HayabusaFemaleRagdoll" }) Ragdoll(name);
        var hud = new Hud();
        // Tiles are 548.6 apart in z (0, 548.6, 1097.2), the same step as the second city and
        // island patches.
        var tiles = new[] { Make("HighwayTile1"), Make("HighwayTile2").At(0, 0, 548.6f), Make("HighwayTile3").At(0, 0, 1097.2f) };
        var car = Traffic("AccordCar", typeof(AccordAIScript), 4).transform;
        var car1 = Traffic("AccordCar2", typeof(AccordAIScript), 4).transform;
        var truck = Traffic("Truck", typeof(TruckAIScript), 8).transform;
        var physicsCar = PhysicsCar("PhysicsCar");
        var physicsCar2 = PhysicsCar("PhysicsCar2");
        var physicsTruck = PhysicsCar("PhysicsTruck");
        Make("Collider1").Box(4, 4, 4, false).At(262, -40, 3000);
        Make("Collider2").Box(4, 4, 4, false).At(238, -40, 3500);
        // Props sit at the bike's height (y = -38) and 100 units behind the start in z; left-side
        // props use x 220 to 228 and right-side ones 270 to 274, either side of BikeStart.x = 247.
        Transform Prop(string name, float x) => Make(name).At(x, -38, -100).transform;
        var banner = Prop("Banner", 270);
        Make("welcome", banner).Add<Renderer>();
        Transform bridge = Prop("Bridge", 225), speedLimit = Prop("SpeedLimit", 228), speedLimitRight = Prop("SpeedLimitRight", 272),
            moose = Prop("MooseWarning", 228), mooseRight = Prop("MooseWarningRight", 272), fences = Prop("WoodFences", 226),
            fencesRight = Prop("WoodFencesRight", 274), temple = Prop("Temple", 220);

        // One Controller object carries GameGUI, CoinScript, PowerScript, GamePlayUIScript and
        // IslandActiveScript; PowerScript's Awake refills the fuel when the scene loads.
        var controller = Make("Controller");
        controller.Add<GameGUI>();
        var coins = controller.Add<CoinScript>();
        controller.Add<PowerScript>();
        var ui = controller.Add<GamePlayUIScript>();
        var island = controller.Add<IslandActiveScript>();
        ui.pause = hud.pause;
        ui.otherDia = hud.gameUi;
        // The city and island patches start inactive; IslandActiveScript is given both pairs and
        // both skyboxes.
        island.citypatch1 = Make("CityPatch1", null, false);
        island.citypatch2 = Make("CityPatch2", null, false).At(0, 0, 548.6f);
        island.islandPatch1 = Make("IslandPatch1", null, false);
        island.islandPatch2 = Make("IslandPatch2", null, false).At(0, 0, 548.6f);
        island.skybox1 = Look("CitySky");
        island.skybox2 = Look("IslandSky");
        var scenery = Make("HighwayScenery");
        scenery.Add<Renderer>();
        // RendererOffScript hides this Renderer while RendererOffScript.EnvoCheck is set.
        scenery.Add<RendererOffScript>();

        var coin = Pickup("Coin", "coin");
        var lastCoin = Pickup("CoinLast", "coin");
        // CoinLast carries a wide 80 by 10 by 1 trigger child tagged coinsregen; the other nine
        // coin slots share the plain Coin.
        Make("Regen", lastCoin.transform, true, "coinsregen").Box(80, 10, 1);
        coins.coin1Prefab = coins.coin2Prefab = coins.coin3Prefab = coins.coin4Prefab = coins.coin5Prefab = coin.transform;
        coins.coin6Prefab = coins.coin7Prefab = coins.coin8Prefab = coins.coin9Prefab = coin.transform;
        coins.coin10Prefab = lastCoin.transform;
        coins.heavyBikeRotation = Quaternion.Euler(270, 180, 0);
        coins.shield = Pickup("Shield", "sheild");
        coins.booster = Pickup("Booster", "booster").transform;
        coins.FuelRefiiler = Pickup("FuelCan", "heathbox").transform;
        coins.FuelAhead = hud.fuelAhead;
        coins.FuelSound = hud.fuelSound;

        // All four bikes are built on the same start point with the same HUD, traffic and props;
        // GameControl.PlayerBike decides which one CoinScript follows (last line of the loop).
        foreach (var name in new[] { "HarleyVRodDef", "HarleyVRodRed", "HayabusaBike", "HayabusaBikeBlue" })
        {
            var bike = Make(name).At(BikeStart.x, BikeStart.y, BikeStart.z).Box(1, 4, 2, false);
            var t = bike.transform;
            bike.Add<Rigidbody>().mass = 10;
            bike.Add<AudioSource>();
            bike.Add<Animation>();
            var p = bike.Add<PlayerBike_Script>();
            var h = bike.Add<HarleyVRodDef>();
            p.FrontWheel = Make("FrontWheel", t).Add<WheelCollider>();
            p.RearWheel = Make("RearWheel", t).Add<WheelCollider>();
            p.GearRatio = new float[] { 10, 7, 5, 4, 3 };
            Make("character", t).Add<Animation>();
            Make("BodyCollider", t).Box(1, 2, 2, false);
            // World z is BikeStart.z - 15 = -15, so this 80 by 10 by 1 trigger starts 15 units
            // behind its bike and moves with it as a child.
            Make("BackCollider", t).At(BikeStart.x, BikeStart.y, BikeStart.z - 15).Box(80, 10, 1).Add<BackColliderScript>();
            // Only the Hayabusa models get spinning wheels: tyre_f sits under handle, under
            // hayabusa_backwheel, under hayabusa_frontwheel, and each tyre turns at the rpm of its
            // WheelCollider.
            if (name.StartsWith("Hayabusa"))
            {
                var front = Make("hayabusa_frontwheel", t).transform;
                var back = Make("hayabusa_backwheel", front).transform;
                Make("tyre_f", Make("handle", back).transform).Add<WheelAlignment_Script>().CorrespondingCollider = p.FrontWheel;
                Make("tyre_b", back).Add<WheelAlignment_Script>().CorrespondingCollider = p.RearWheel;
            }
            // Both cameras follow the bike they are made under.
            foreach (var cameraName in new[] { "Camera", "Camera2" })
                Make(cameraName, t).Add<CameraSmoothFollow>().target = t;
            p.CarModel = car;
            p.CarModel1 = car1;
            p.TruckModel = truck;
            p.CarModel12 = physicsCar;
            p.CarModel11 = physicsCar2;
            p.TruckModel1 = physicsTruck;
            p.TmBridge = bridge;
            p.TmBanner = banner;
            p.TmSpeedLimit = speedLimit;
            p.TmSpeedLimitRight = speedLimitRight;
            p.TmMooseWarning = moose;
            p.TmMooseWarningRight = mooseRight;
            p.TmWoodFences = fences;
            p.TmWoodFencesRight = fencesRight;
            p.TmTemple = temple;
            p.texAnchorLogo = new Texture2D { name = "AnchorLogo" };
            p.texBikeRacing = new Texture2D { name = "BikeRacing" };
            p.texCarRacing = new Texture2D { name = "CarRacing" };
            // bike is a wreck template made from a separate object; bike2 is the live bike itself.
            p.bike = EngineHost.Prefab(Make(name + "Wreck"));
            p.bike2 = bike;
            // Finds the character child made earlier in this loop, so that child must be created
            // before this line.
            p.player11 = t.Find("character").gameObject;
            p.Sound = Make("Sound", t);
            p.spark = Make("Spark", t);
            p.engineStarter = Make("EngineStarter", t).Add<AudioSource>().transform;
            p.SpeedShow = hud.speed;
            p.leftSpeedShow = hud.leftSpeed;
            p.steeringWheel = Make("SteeringWheel", t);
            p.rightsteeringWheel = Make("RightSteeringWheel", t);

            // All four bikes write into the same HUD texts and dialogs.
            h.ScoreText = hud.score;
            h.ScoreText1 = hud.score1;
            h.CoinsText = hud.coins;
            h.CoinsText1 = hud.coins1;
            h.scoreText2 = hud.failedScore;
            h.coinsText2 = hud.failedCoins;
            h.bestScoreText = hud.best;
            h.FailedDia = hud.failed;
            h.otherdia = hud.gameUi;
            h.levelFailedCrush = hud.crash;
            h.fueldia = hud.fuel;
            h.FuelSound = hud.fuelSound;
            h.shieldPar = hud.shield;
            h.gameParent = hud.gameParent;
            h.adParent = hud.adPanel;
            h.rightIndicator = hud.rightArrow;
            h.leftIndicator = hud.leftArrow;
            h.target = hud.start.transform;
            h.SideSparkRight = Make("SideSparkRight", t);
            h.SideSparkRight.Add<AudioSource>();
            h.SideSparkLeft = Make("SideSparkLeft", t);
            var engine = Make("EngineSound", t).Add<AudioSource>();
            engine.clip = Clip("engine");
            h.enginSound = engine.transform;
            // PlayerBike is read while the scene is built, so the store's choice in Move must be
            // made before this scene loads. With no choice it is HayabusaBike; HarleyVRodRed is
            // never the name it gives.
            if (name == GameControl.PlayerBike) coins.bike = bike;
        }

        // Each SM effect script gets the component it works on: a Renderer for the rim fader, a
        // Renderer with two materials for the scroller, whose slot 1 is the second one, Scrolled,
        // and an Animation for each randomizer.
        var rim = Make("RimFader");
        rim.Add<Renderer>();
        rim.Add<SM_TransRimShaderFader>();
        var scroller = Make("UVScroller");
        scroller.Add<Renderer>().materials = new[] { Look("Base"), Look("Scrolled") };
        scroller.Add<SM_UVScroller>().targetMaterialSlot = 1;
        var random = Make("AnimRandomizer");
        random.Add<Animation>();
        random.Add<SM_animRandomizer>().animList = new[] { new AnimationClip { name = "Wave" }, new AnimationClip { name = "Jump" } };
        var speed = Make("AnimSpeedRandomizer");
        speed.Add<Animation>().clip = new AnimationClip { name = "Idle" };
        speed.Add<SM_animSpeedRandomizer>();
    }

    /// <summary>
    /// Used for every level scene: a road of two patches 149 apart in z, a player with a solid box
    /// and a Rigidbody moving 40 units a second along z, and the road's prefabs and traffic.
    /// </summary>
    static void Level()
    {
        var road = Make("Road").Add<Envoiment>();
        road.patch_1 = Make("patch_1");
        road.patch_2 = Make("patch_2").At(0, 0, 149);
        var player = Make("FemaleSkaterWithBoardCustom").At(0.02f, 3.5f, 0).Box(1, 2, 1, false);
        player.Add<Rigidbody>().velocity = new Vector3(0, 0, 40);
        // World z -10 puts this trigger 10 units behind the player, who starts at z 0.
        Make("BackCollider", player.transform).At(0, 3.5f, -10).Box(10, 10, 1).Add<BackColliderScript>();
        road.bike = player;

        // Level prefabs are 1 by 1 by 1 triggers tagged as given.
        GameObject Prefab(string name, string tag = "Untagged") => EngineHost.Prefab(Make(name, null, true, tag).Box(1, 1, 1));
        // A solid box tagged Hurdle with CarAIScript; its two indicator children start inactive.
        GameObject LaneCar(string name, Transform parent = null)
        {
            var g = Make(name, parent, true, "Hurdle").Box(1, 1, 2, false);
            var ai = g.Add<CarAIScript>();
            ai.leftIndigator = Make("LeftIndicator", g.transform, false);
            ai.rightIndigator = Make("RightIndicator", g.transform, false);
            return g;
        }
        var coin = Prefab("Coin", "coin");
        road.coin1Prefab = road.coin2Prefab = road.coin3Prefab = road.coin4Prefab = road.coin5Prefab = coin;
        road.coin6Prefab = road.coin7Prefab = road.coin8Prefab = road.coin9Prefab = road.coin10Prefab = coin;
        road.bosterPrefab = Prefab("Booster", "booster");
        road.magnetPrefab = Prefab("Magnet");
        road.powerUpPrefab = Prefab("Nitro");
        road.invisibleRushPrefab = Prefab("InvisibleRush");
        road.StuntPrefab = Prefab("Stunt");
        road.DiamondPrefab = Prefab("Diamond");
        road.Ramp1Prefab = Prefab("Ramp1", "Hurdle");
        road.Ramp3Prefab = Prefab("Ramp3", "Hurdle");
        road.car1Prefab = EngineHost.Prefab(LaneCar("Car1"));
        road.car2Prefab = EngineHost.Prefab(LaneCar("Car2"));
        road.car3Prefab = EngineHost.Prefab(LaneCar("Car3"));
        road.car4Prefab = EngineHost.Prefab(LaneCar("Car4"));
        road.car5Prefab = EngineHost.Prefab(LaneCar("Car5"));
        road.Bike1Prefab = Prefab("enemyF1", "Hurdle");
        road.Bike2Prefab = Prefab("enemyF2", "Hurdle");
        road.Bike3Prefab = Prefab("enemyF3", "Hurdle");
        road.Bike4Prefab = Prefab("enemyH1", "Hurdle");
        road.Bike5Prefab = Prefab("enemyH2", "Hurdle");
        road.Bike6Prefab = Prefab("enemyH3", "Hurdle");
        road.MCar1Prefab = EngineHost.Prefab(LaneCar("MCar1"));
        road.MCar2Prefab = EngineHost.Prefab(LaneCar("MCar2"));
        road.MCar3Prefab = EngineHost.Prefab(LaneCar("MCar3"));

        // Three lane cars are also placed live at y 3.228 with x between -3.3 and -1, at z 50, 120
        // and 160, with a roadblock at z 70 between the first two.
        LaneCar("MCar1").At(-2.15f, 3.228f, 50);
        LaneCar("MCar2").At(-3.3f, 3.228f, 120);
        LaneCar("MCar3").At(-1, 3.228f, 160);
        Make("Roadblock", null, true, "Hurdle").Box(1, 1, 1, false).At(-2.15f, 3.228f, 70);
        Make("TriggerBox").Box(2, 2, 2, false).At(5, 3.5f, 30).Add<ColliderTriggerScript>();
    }
}

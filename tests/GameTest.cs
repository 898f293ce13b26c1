using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example host on a fresh save and fresh game statics, then plays typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string save = Path.GetTempFileName();

    protected GameTest()
    {
        File.Delete(save);
        EngineHost.Out = null;
        EngineHost.Printed.Clear();
        EngineHost.QuitRequested = false;
        UnityEngine.Random.InitState(7);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        AudioListener.pause = false;
        Input.acceleration = Vector3.zero;
        Input.SetAxis("Horizontal", 0);
        Input.touches.Clear();
        Move.bike1Check = Move.bike2Check = Move.bike3Check = Move.selectionCheck = false;
        EnvoCheckScript.cityCheck = EnvoCheckScript.islandCheck = EnvoCheckScript.oldCheck = false;
        HarleyVRodDef.coinsGamePlay = HarleyVRodDef.bestScore = 0;
        HarleyVRodDef.reviveCounter = 0;
        CollisionFalseScript.shieldCheck = CollisionFalseScript.boostCheck = false;
        CarAIScript.isRotateable = true;
        Host.Start(save);
    }

    public void Dispose()
    {
        File.Delete(save);
        Assert.DoesNotContain(EngineHost.Printed, l => l.StartsWith("[exception]"));
    }

    protected static void Play(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    /// <summary>A scene object by name, active or not.</summary>
    protected static GameObject Obj(string name) => EngineHost.Scene().First(g => g.name == name);
    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
    protected static bool Shown(string name) => Obj(name).activeInHierarchy;
    protected static string Text(string name) => Get<Text>(name).text;
    protected static bool Printed(string line) => EngineHost.Printed.Contains(line);

    protected static GameObject Bike => Obj("HayabusaBike");

    /// <summary>A pooled lane car put beside or ahead of the riding bike, as the placement does.</summary>
    protected static GameObject PlaceCar(float dx, float dz)
    {
        var bike = Bike.transform.position;
        var car = EngineHost.Scene().Last(g => g.name == "AccordCar(Clone)" && !g.activeSelf);
        car.transform.position = new Vector3(bike.x + dx, -37, bike.z + dz);
        car.GetComponent<AccordAIScript>().setPosition(CarDirection.Normal);
        return car;
    }

    /// <summary>A private field of a script, for state no screen shows.</summary>
    protected static T Field<T>(object script, string name) =>
        (T)script.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(script);

    /// <summary>Writes these values into the current save, as a previous session would leave them; other keys keep theirs.</summary>
    protected void Saved(params (string key, object value)[] values)
    {
        foreach (var (key, value) in values)
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        PlayerPrefs.Save();
    }
}

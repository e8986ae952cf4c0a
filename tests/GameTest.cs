using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays on a fresh engine, with the example's scenes and a preferences file of its own; no script
// may throw on the way.
public abstract class GameTest : IDisposable
{
    protected readonly Host Host = new Host();
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        Fresh();
        Scenes.Register();
    }

    public void Dispose()
    {
        var errors = Engine.Errors.ToArray();
        File.Delete(prefs);
        Assert.Empty(errors);
    }

    void Fresh()
    {
        Engine.Reset();
        Engine.PrefsPath = prefs;
        Engine.Print = _ => { };
        UnityEngine.Random.seed = 1;
    }

    // A new run of the program on the same preferences.
    protected void Restart()
    {
        Fresh();
        Menu();
    }

    protected void Menu()
    {
        Engine.LoadLevel("mainmenu");
        Host.Run(0.1f);
    }

    protected void Level(int n, bool tutorial = false)
    {
        if (!tutorial) PlayerPrefs.SetInt("NoTutorial", 1);
        Menu();
        Engine.LoadLevel("level" + n);
        Host.Run(0.1f);
    }

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    protected static Score Score => Find<Score>("ScoreGUI");
    protected static MainMenuGUI MenuGUI => Find<MainMenuGUI>("GUIControl");
    protected string Screen => string.Join(" | ", Host.Texts());

    protected static GameObject[] All(Func<GameObject, bool> which) =>
        UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).Where(which).ToArray();

    // Walls, obstacles, bad crates, movers and turrets out of the way, so that a flight goes on.
    protected static void Calm(bool grinders = true)
    {
        foreach (var o in All(o => o.layer == 8 || o.layer == 13 || (grinders && o.layer == 16) || o.GetComponent<MovingLaserScript>() != null
                                   || o.name.StartsWith("Turret")))
            UnityEngine.Object.Destroy(o);
    }

    // Puts a copy of a prefab of the level, with a box as the level gives its crates, where the object is.
    protected static GameObject Drop(GameObject prefab, GameObject at, int? layer = null)
    {
        var o = (GameObject)UnityEngine.Object.Instantiate(prefab);
        ((BoxCollider)o.AddComponent(typeof(BoxCollider))).size = new Vector3(2, 2, 2);
        o.layer = layer ?? prefab.layer;
        o.transform.position = at.transform.position;
        return o;
    }

    protected static int[] TopScores() => Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetInt("TopScore" + i, 0)).ToArray();
    protected static DungeonController Dungeon => Find<DungeonController>("DungeonController");
    protected static GameObject Beam => GameObject.Find("BeamCollision");
    protected static GameObject JetL => GameObject.Find("jetL");
}

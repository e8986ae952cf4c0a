// The scenes of the game as the engine's editor would have saved them: the objects that the scripts find by
// name, with the components and values that their code reads. Art and sound are named blank placeholders.
using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// Builds each scene's objects when it is loaded: Register maps mainmenu, level1 to level8 and
/// endgame to builders, and copies the loop counter so each level's builder keeps its own number.
/// Each builder creates objects with Obj and components with Add, then sets the public fields the
/// scripts read, so an object must exist before another's field can point at it, as the two players
/// do through players[1 - i]. Objects passed through Prefab leave the scene and serve as templates,
/// and Turret sets its projectile and shootdelay fields by reflection. NumMovers is 1 + n / 3,
/// which gives 1 on level 1, 2 on level 3 and 3 on level 8.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["mainmenu"] = MainMenu;
        for (var n = 1; n <= 8; n++)
        {
            var level = n;
            Engine.Scenes["level" + n] = () => Level(level);
        }
        Engine.Scenes["endgame"] = Endgame;
    }

    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, int layer = 0)
    {
        var o = new GameObject(name) { layer = layer };
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static T Add<T>(GameObject o) where T : Component => (T)o.AddComponent(typeof(T));

    static GameObject Prefab(GameObject o)
    {
        Engine.MakePrefab(o);
        return o;
    }

    static Texture2D Tex(string name, int size = 64) => new Texture2D(size, size) { name = name };
    static AudioClip Clip(string name, float length = 1) => new AudioClip { name = name, length = length };

    static AudioSource Sound(GameObject o, string clip)
    {
        var a = Add<AudioSource>(o);
        a.clip = Clip(clip);
        return a;
    }

    static Renderer Look(GameObject o, params string[] materials)
    {
        var r = Add<Renderer>(o);
        r.materials = System.Array.ConvertAll(materials, m => new Material(m));
        return r;
    }

    static LineRenderer Line(GameObject o, int materials)
    {
        var r = Add<LineRenderer>(o);
        r.materials = new Material[materials];
        for (var i = 0; i < materials; i++)
        {
            r.materials[i] = new Material("lightning" + i);
            r.materials[i].SetColor("_TintColor", Color.white);
        }
        return r;
    }

    static BoxCollider Box(GameObject o, float x, float z, bool trigger = false)
    {
        var b = Add<BoxCollider>(o);
        b.size = new Vector3(x, 2, z);
        b.isTrigger = trigger;
        return b;
    }

    static SphereCollider Sphere(GameObject o, float radius, bool trigger)
    {
        var s = Add<SphereCollider>(o);
        s.radius = radius;
        s.isTrigger = trigger;
        return s;
    }

    static ParticleSystem Particles(GameObject o, float duration = 1)
    {
        var p = Add<ParticleSystem>(o);
        p.duration = duration;
        return p;
    }

    static void Menu(bool enabled)
    {
        var o = Obj("GUIControl");
        Sound(o, "click");
        var m = Add<MainMenuGUI>(o);
        foreach (var style in new[] { m.ButtonGuiStyle, m.InputStyle })
        {
            style.focused.background = Tex("ButtonFocused");
            style.focused.textColor = new Color(1, 0.8f, 0);
            style.active.background = Tex("Button");
            style.active.textColor = Color.white;
        }
        m.Title = Tex("Title");
        m.HelpTexture = Tex("Help");
        m.HelpTexture1 = Tex("Help1");
        m.HelpTexture2 = Tex("Help2");
        m.ASprite = Tex("AButton");
        m.BSprite = Tex("BButton");
        m.enabled = enabled;
    }

    static void Loader(string load, string next, string nextText)
    {
        var l = Add<LoadingScreen>(Obj("Load"));
        l.LoadLevelName = load;
        l.NextLevelName = next;
        l.NextLevelString = nextText;
        l.MaxSquares = 300;
        l.timeFade = 0.5f;
        l.colors = new[] { new Color(0, 1, 0.4f), new Color(0, 0.6f, 1), new Color(0.8f, 0, 1) };
        l.tex = Tex("LoadingTile");
        l.bgtex = Tex("LoadingBackground");
        l.enabled = false;
    }

    static void ScoreKeeper()
    {
        var s = Add<Score>(Obj("ScoreGUI"));
        s.BoxSprite = Tex("BoxSprite");
        s.LifeSprite = Tex("LifeSprite");
        s.LifeSpriteFull = Tex("LifeSpriteFull");
        s.OptionsButton = Tex("OptionsButton");
        s.ChargeTex = Tex("ChargeTex", 32);
        s.Maxcharge = 30;
        s.texheight = 32;
        s.chargecol1 = new Color(0, 0.4f, 1);
        s.chargecol2 = new Color(1, 0, 0.6f);
        s.endlevelsound = Clip("endlevel");
        s.powerup1 = Clip("powerup1");
        s.powerup2 = Clip("powerup2");
        s.deathsound = Clip("death");
        s.TurboSound = Clip("turbo");
        s.deathdelay = 2;
    }

    public static void MainMenu()
    {
        Menu(true);
        var music = Obj("MusicController");
        Add<AudioSource>(music);
        var m = Add<MusicControl>(music);
        m.FadeTime = 2;
        m.menutheme = Clip("menutheme", 120);
        m.endgametheme = Clip("endgametheme", 90);
        m.gametracks = new[] { Clip("track1", 60), Clip("track2", 70), Clip("track3", 80) };
        Loader("level1", "level1", "level 1");
        Add<LiteController>(Obj("LiteController"));
        Add<Light>(Obj("Directional light"));
        Add<Light>(Obj("Point light"));
        var car = Add<CarsAnimation>(Obj("Car", -60, 0, 30));
        car.startpos = -60;
        car.endpos = 60;
    }

    public static void Endgame()
    {
        ScoreKeeper();
        var text = Obj("New Text");
        Add<TextMesh>(text);
        var e = Add<EndgameText>(text);
        e.delay = 3;
        e.chardelay = 0.05f;
        e.NumPages = 5;
        e.duration = 200;
        Menu(false);
        Loader("mainmenu", "mainmenu", "");
    }

    public static void Level(int n)
    {
        ScoreKeeper();
        Menu(false);
        Loader("level" + n, "level" + (n + 1), "level " + (n + 1));
        Obj("PlayerSpawn");

        var target = Obj("CamTarget");
        Sound(target, "powerup");
        var ct = Add<CamTarget>(target);
        ct.speed = 15;
        var camera = Obj("Camera", 0, 40, -15, target);
        camera.transform.rotation = Quaternion.Euler(70, 0, 0);
        var cam = Add<Camera>(camera);
        Add<CameraShake>(camera);

        var beamcol = Obj("BeamCollision");
        var beamCollision = Add<BeamCollision>(beamcol);
        Box(beamcol, 1, 0.5f);
        var moveStick = Add<GSJoystick>(Obj("MoveStick"));
        moveStick.axis_h = "Horizontal";
        moveStick.axis_v = "Vertical";
        moveStick.speed = 10;
        moveStick.defaultpos = new Vector2(0.5f, 0.3f);
        moveStick.guitex = Tex("Stick");

        var players = new GameObject[2];
        var jets = new GameObject[2];
        for (var i = 0; i < 2; i++)
        {
            players[i] = Obj("Player" + (i + 1), i == 0 ? -2.5f : 2.5f, 1, 0);
            Add<CharacterController>(players[i]);
            var engine = Sound(players[i], "hover");
            engine.loop = true;
            jets[i] = Obj(i == 0 ? "jetL" : "jetR", i == 0 ? -2.5f : 2.5f, 1, 0, players[i], 9);
            Box(jets[i], 1, 1);
            Add<Rigidbody>(jets[i]).isKinematic = true;
            Add<TrailRenderer>(jets[i]);
            var lightning = Obj("Lightning" + (i + 1), i == 0 ? -2.5f : 2.5f, 1, 0, jets[i]);
            Add<LightningZap>(lightning);
            Particles(lightning, 10);
            Sphere(lightning, 4, false).enabled = false;
        }
        ct.targetTransform1 = players[0].transform;
        ct.targetTransform2 = players[1].transform;
        beamCollision.char1 = jets[0];
        beamCollision.char2 = jets[1];
        for (var i = 0; i < 2; i++)
        {
            var c = Add<TopDownControls>(players[i]);
            c.Cam = cam;
            c.cameraPivot = target.transform;
            c.OtherChar = players[1 - i];
            c.BeamCollision = beamcol;
            c.moveJoystick = moveStick;
            c.hoverheight = 1;
            var cc = Add<CharacterCollision>(jets[i]);
            cc.camtarget = target;
            cc.beamcol = beamcol;
            cc.otherchar = jets[1 - i];
        }
        foreach (var name in new[] { "Beam", "Beam2" })
        {
            var beam = Obj(name);
            Line(beam, 4);
            var lm = Add<lightningmaterial>(beam);
            lm.p1 = jets[0];
            lm.p2 = jets[1];
        }
        var zap = Obj("LightningZap");
        Line(zap, 1);
        var z = Add<Zap>(zap);
        z.duration = 0.5f;
        z.enabled = false;

        foreach (var name in new[] { "BadExplosion", "CarExplosion2", "CarExplosion3" })
        {
            var e = Obj(name);
            Particles(e);
            Sound(e, "explosion");
        }
        foreach (var name in new[] { "Explosion", "Explosion1", "Explosion2", "Explosion3", "Explosion4" })
        {
            var e = Obj(name, layer: 12);
            Particles(e);
            Sound(e, "poof");
        }

        var projectile = Prefab(Obj("Projectile"));
        Add<ProjectileScript>(projectile);
        Sphere(projectile, 0.5f, true);
        Turret<TurretScript>(projectile, 12, 80).radius = 30;
        Turret<TurretTripleScript>(projectile, -12, 140).radius = 30;

        Dungeon(n);

        Add<HighlightOverlay>(Obj("Overlay")).OverlayTexture = Tex("Overlay");
        var fade = Add<FadeIn>(Obj("Fade"));
        fade.timeFade = 1;
        fade.bgtex = Tex("Black");
        var billboard = Add<TurboBillboard>(Obj("TurboBillboard"));
        billboard.tr = target.transform;
        billboard.cam = cam;
        foreach (var side in new[] { "LeftJoystick", "RightJoystick" })
        {
            var j = Add<JoystickTopDown>(Obj(side));
            j.defaultpos = new Vector2(side == "LeftJoystick" ? 0.15f : 0.85f, 0.2f);
            j.touchZone = new Rect(0, 0, 1, 1);
            j.guitex = Tex("Stick");
        }
        var pad = Add<GS_Joystick>(Obj("Pad"));
        pad.axis_h = "Horizontal";
        pad.axis_v = "Vertical";
        pad.speed = 0.05f;
        pad.defaultpos = new Vector2(0.5f, 0.5f);
        Add<DeathGUI>(Obj("DeathGUI"));
        Add<WinGUI>(Obj("WinGUI"));
    }

    static T Turret<T>(GameObject projectile, float x, float z) where T : MonoBehaviour
    {
        var turret = Obj(typeof(T).Name, x, 0, z);
        Sound(turret, "shot");
        Sphere(turret, 1.5f, true);
        Obj("shootaim", x, 1, z + 1.5f, turret);
        var t = Add<T>(turret);
        typeof(T).GetField("projectile").SetValue(t, projectile);
        typeof(T).GetField("shootdelay").SetValue(t, 1.5f);
        return t;
    }

    static GameObject Piece(string name, bool solid = false, bool shaded = false)
    {
        var o = Obj(name);
        Look(o, name);
        if (solid) Box(o, 4, 4);
        if (shaded) Add<GradientShading>(o);
        return Prefab(o);
    }

    static GameObject Crate(string name, int layer = 10)
    {
        var o = Piece(name);
        o.layer = layer;
        return o;
    }

    static GameObject Bonus<T>(string name, int layer = 10) where T : MonoBehaviour
    {
        var o = Crate(name, layer);
        Add<T>(o);
        return o;
    }

    static void Dungeon(int n)
    {
        var d = Add<DungeonController>(Obj("DungeonController", 0, 0, -8));
        d.Width = 20;
        d.Height = 60;
        d.CellWidth = 4;
        d.CellHeight = 4;
        d.NumObstacles = 3;
        d.NumPools = 3;
        d.NumMovers = 1 + n / 3;
        d.CrateCount = 60;
        d.WallThickness = 1;
        d.Tile1 = Piece("Tile1");
        d.Tile2 = Piece("Tile2");
        d.Tile3 = Piece("Tile3");
        d.WallN = Piece("WallN", true, true);
        d.WallN2 = Piece("WallN2", true, true);
        d.WallCornerNE = Piece("WallCornerNE", true, true);
        d.WallInCornerNE = Piece("WallInCornerNE", true, true);
        Add<MeshFilter>(d.WallInCornerNE).sharedMesh = new Mesh { name = "InCorner" };
        d.ObstacleWallN = Piece("ObstacleWallN", true);
        d.ObstacleCornerNE = Piece("ObstacleCornerNE", true);
        d.ObstacleInCornerNE = Piece("ObstacleInCornerNE", true);
        Add<MeshFilter>(d.ObstacleInCornerNE).sharedMesh = new Mesh { name = "InCorner" };
        d.PoolCell = Piece("PoolCell");
        d.PoolBorderN = Piece("PoolBorderN");
        d.PoolBorderE = Piece("PoolBorderE");
        d.PoolBorderS = Piece("PoolBorderS");
        d.PoolBorderW = Piece("PoolBorderW");
        d.PoolBorderNE = Piece("PoolBorderNE");
        d.PoolBorderNW = Piece("PoolBorderNW");
        d.PoolBorderSW = Piece("PoolBorderSW");
        d.PoolBorderSE = Piece("PoolBorderSE");
        d.PoolBorderiNE = Piece("PoolBorderiNE");
        d.PoolBorderiNW = Piece("PoolBorderiNW");
        d.PoolBorderiSW = Piece("PoolBorderiSW");
        d.PoolBorderiSE = Piece("PoolBorderiSE");
        d.Portal = Piece("Portal");
        d.Crate = Crate("Crate");
        d.BonusCrate1 = Bonus<BadCrateScript>("BadCrate", 13);
        d.BonusCrate2 = Bonus<BonusPoints>("PointsCrate");
        d.BonusCrate3 = Bonus<BonusZap>("ZapCrate");
        d.BonusCrate4 = Bonus<BonusRandom>("RandomCrate");
        var random = d.BonusCrate4.GetComponent<BonusRandom>();
        random.NumCrates = 4;
        random.Crate1 = d.Crate;
        random.Crate2 = Bonus<BonusLife>("LifeCrate");
        random.Crate3 = Bonus<SlowBonus>("SlowCrate");
        random.Crate4 = Bonus<BonusFullLife>("FullLifeCrate");
        d.BonusCrate5 = random.Crate3;

        d.MovingObstacle = Obj("MovingObstacle");
        Look(d.MovingObstacle, "Grinder");
        var grinder = Add<GrinderScript>(d.MovingObstacle);
        grinder.minspeed = 3;
        grinder.maxspeed = 6;
        Box(d.MovingObstacle, 3, 3);
        Sphere(d.MovingObstacle, 2, true);
        Add<Rigidbody>(d.MovingObstacle).isKinematic = true;
        Prefab(d.MovingObstacle);
        d.MovingObstacle2 = Obj("MovingObstacle2");
        Look(d.MovingObstacle2, "Laser");
        var laser = Add<MovingLaserScript>(d.MovingObstacle2);
        laser.minspeed = 3;
        laser.maxspeed = 6;
        Add<laserbeamscript>(d.MovingObstacle2);
        Box(d.MovingObstacle2, 6, 0.5f, true);
        Prefab(d.MovingObstacle2);
    }
}

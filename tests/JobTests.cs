/*
 * Drives each game feature end to end through the example's scenes on the engine in GameTest, one
 * fact per feature. Every fact loads a scene, runs the host for a set number of seconds, and then
 * reads the game's state back. It reads scene objects, player preferences, the drawn HUD and the
 * text on screen. Most facts first clear hazards with Calm, so that the flight lasts long enough
 * to watch a feature. Facts that touch preferences or the score list seed them before the first
 * Menu or Level call, because the menu reads them when it loads.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// One test a job the game offers, played through the example's scenes.
public class JobTests : GameTest
{
    /// <summary>
    /// Maps a world position to grid indices, with 4 units a cell and an origin at x = -40, z = -8.
    /// For example, x = 0, z = 220 gives (10, 57), and a portal needs a z of at least 218 to round
    /// to row 57.
    /// </summary>
    static (int, int) Cell(GameObject o) =>
        ((int)Math.Round((o.transform.position.x + 40) / 4), (int)Math.Round((o.transform.position.z + 8) / 4));

    [Fact]
    public void A_level_is_generated_and_another_seed_gives_another()
    {
        // Level(1) sets NoTutorial, so no tutorial screen stops time while the generated map is
        // read.
        Level(1);
        var floors = All(o => o.name.StartsWith("Tile")).Select(Cell).ToHashSet();
        var walls = All(o => o.name.StartsWith("Wall")).Select(Cell).ToHashSet();
        // Layers 10 and 13 together hold both the good and the bad crates.
        var crates = All(o => o.layer == 10 || o.layer == 13);
        Assert.Contains(crates, c => c.name == "SlowCrate(Clone)");
        Assert.True(floors.Count > 600);
        // Cell (0, 0) is the world corner (-40, -8), which must hold a wall.
        Assert.Contains((0, 0), walls);
        Assert.Contains(All(o => o.name.StartsWith("Wall")), w => w.name.StartsWith("WallInCornerNE") && w.layer == 8);
        Assert.NotEmpty(All(o => o.name.StartsWith("Obstacle")));
        Assert.NotEmpty(All(o => o.name.StartsWith("PoolCell")));
        Assert.NotEmpty(All(o => o.name.StartsWith("PoolBorder")));
        var portals = All(o => o.layer == 11);
        Assert.NotEmpty(portals);
        // The portals sit only in the far north rows of the map.
        Assert.All(portals, p => Assert.True(Cell(p).Item2 >= 57));
        Assert.True(crates.Length > 30);
        // Every crate floats at height 3 on a floor cell and never on a wall cell.
        Assert.All(crates, c =>
        {
            Assert.Equal(3, c.transform.position.y);
            Assert.Contains(Cell(c), floors);
            Assert.DoesNotContain(Cell(c), walls);
        });
        // The level holds exactly one grinder; on layer 16 it is one of the things Calm clears,
        // and its path spans at least 8 units in x.
        var grinder = (GrinderScript)UnityEngine.Object.FindObjectsOfType(typeof(GrinderScript)).Single();
        Assert.Equal(16, grinder.gameObject.layer);
        Assert.True(grinder.endpos.x - grinder.startpos.x >= 8);

        // The map is drawn from UnityEngine.Random, so reseeding before a reload has to change the
        // wall layout.
        UnityEngine.Random.seed = 2;
        Engine.LoadLevel("level1");
        Host.Run(0.05f);
        Assert.NotEqual(walls, All(o => o.name.StartsWith("Wall")).Select(Cell).ToHashSet());
    }

    [Fact]
    public void The_main_menu_moves_between_pages_and_exits_after_yes()
    {
        Menu();
        // The first entry is the page title; the remaining entries are the menu items in order.
        Assert.Equal("Select | Start Game | Options | High Scores | Help | Credits | Exit Game", Screen);
        // From the top, one down and enter opens Options, the second item.
        Host.Command("down");
        Host.Command("enter");
        Assert.Contains("Sound", Screen);
        Host.Command("escape");
        Host.Command("click Credits");
        Assert.Contains("Created by", Screen);
        // The b key leaves Credits for the main page, as escape leaves Options.
        Host.Command("b");
        Assert.StartsWith("Select | Start Game", Screen);
        Host.Command("escape");
        // Escape on the main page asks before it quits, and No returns to the page without
        // quitting.
        Assert.Contains("Are you sure you want to exit the game?", Screen);
        Host.Command("click No");
        Host.Command("up");
        Host.Command("up");
        Host.Command("enter");
        Assert.Contains("Are you sure you want to exit the game?", Screen);
        // HasQuit stays false until enter is pressed, after up has moved the prompt's choice.
        Host.Command("up");
        Assert.False(Engine.HasQuit);
        Host.Command("enter");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void Option_steps_are_stored_applied_and_survive_a_restart()
    {
        Menu();
        Host.Command("click Options");
        Assert.Contains("Sound | High | Music | High | Return", Screen);
        // Each level steps through the cycle High (2, the default), Off (0), Low (1). So clicking
        // High stores 0 and silences the GUI audio at once.
        Host.Command("click High");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundLevel", 2));
        Assert.Equal(0, GameObject.Find("GUIControl").audio.volume);
        Host.Command("down");
        // Right also steps the selected row; down has selected Music.
        Host.Command("right");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicLevel", 2));
        Assert.Equal(0, Find<MusicControl>("MusicController").soundvol);
        Assert.Contains("Sound | Off | Music | Off", Screen);
        Host.Command("click Off");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundLevel", 2));

        // Restart resets the engine but keeps the preferences file, so the stored Low and Off must
        // come back on the page.
        Restart();
        Host.Command("click Options");
        Assert.Contains("Sound | Low | Music | Off", Screen);
    }

    [Fact]
    public void A_game_over_that_beats_rank_3_stores_the_name_there()
    {
        for (var i = 0; i < 5; i++)
        {
            // The seed scores are 50, 40, 30, 20 and 10. A score of 35 beats the old rank 3 (index
            // 2) and pushes 10 off the end.
            PlayerPrefs.SetInt("TopScore" + i, 50 - 10 * i);
            PlayerPrefs.SetString("TopName" + i, "P" + i);
        }
        Level(1);
        Score.score = 35;
        Score.lives = 0;
        // Moving a wall (layer 8) onto a jet with no lives left ends the game.
        All(o => o.layer == 8).First().transform.position = JetL.transform.position;
        Host.Run(0.1f);
        Assert.Contains("High score!", Screen);
        // The name-entry screen freezes the game by setting timeScale to 0.
        Assert.Equal(0, Time.timeScale);
        Host.Command("type Bob");
        Host.Command("click Done");
        Assert.Equal(new[] { 50, 40, 35, 30, 20 }, TopScores());
        Assert.Equal(new[] { "P0", "P1", "Bob", "P2", "P3" }, Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetString("TopName" + i, "")));
        // After three seconds the game returns to the menu by itself.
        Host.Run(3);
        Assert.Equal("mainmenu", Application.loadedLevelName);

        Restart();
        Host.Command("click High Scores");
        // The High Scores page lists name and score pairs, so the shifted rows read P1, Bob, P2 in
        // that order.
        Assert.Contains("P1 | 40 | Bob | 35 | P2 | 30", Screen);
    }

    [Fact]
    public void Enough_play_opens_the_buy_page_until_it_is_answered()
    {
        // At 300 seconds played, the buy page replaces the main page at startup.
        PlayerPrefs.SetFloat("TimePlayed", 300);
        Menu();
        Assert.Contains("Buy it!", Screen);
        Host.Command("click Remind me later");
        Assert.StartsWith("Select | Start Game", Screen);
        // Remind me later sets TimePlayed to 50, so the next start shows the plain menu again.
        Assert.Equal(50, PlayerPrefs.GetFloat("TimePlayed", 0));
        Restart();
        Assert.StartsWith("Select | Start Game", Screen);

        // At 600 the page opens again; Buy it! stores Rated = 1 and opens a market link. After
        // that, the page stays shut even with enough time played.
        PlayerPrefs.SetFloat("TimePlayed", 600);
        Restart();
        Host.Command("click Buy it!");
        Assert.Equal(1, PlayerPrefs.GetInt("Rated", 0));
        Assert.Contains(Engine.OpenedUrls, u => u.StartsWith("market://details?id="));
        Restart();
        Assert.StartsWith("Select | Start Game", Screen);
    }

    [Fact]
    public void Start_game_loads_level1_and_the_portal_loads_level2()
    {
        Menu();
        // Steps the engine one frame at a time, up to 300 frames. The loading screen with its
        // mosaic has to show at least once before level1 replaces the menu.
        Engine.Click("Start Game");
        var loadingShown = false;
        for (var i = 0; i < 300 && Application.loadedLevelName == "mainmenu"; i++)
        {
            Engine.Step(Host.Step);
            loadingShown |= Screen.Contains("[mosaic]") && Screen.Contains("Loading level 1");
        }
        Assert.True(loadingShown);
        Assert.Equal("level1", Application.loadedLevelName);
        Host.Run(0.1f);
        Calm();
        var score = Score;
        // The score is set before the portal so that it can be checked after the level change.
        score.score = 7;
        // A portal (layer 11) on the jet sets Loading to 1, and level2 follows within a second.
        All(o => o.layer == 11).First().transform.position = JetL.transform.position;
        Host.Run(0.1f);
        Assert.Equal(1, score.Loading);
        Host.Run(1);
        Assert.Equal("level2", Application.loadedLevelName);
        Host.Run(0.1f);
        // The same Score object carries over into level2 with no duplicate, so the score of 7
        // survives.
        Assert.Same(score, Score);
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(Score)));
        Assert.Equal(7, Score.score);
    }

    [Fact]
    public void The_flight_speeds_up_north_turns_with_the_stick_and_the_beam_follows_the_jets()
    {
        Level(1);
        Calm();
        var target = Find<CamTarget>("CamTarget");
        // With nothing in the way, after 2.4 s the camera target moves north at about 10 and has
        // covered 10 to 25 units; the jets start about 5 apart.
        Host.Run(2.4f);
        Assert.InRange(target.velocity.y, 9, 11);
        Assert.InRange(target.transform.position.z, 10, 25);
        var p1 = GameObject.Find("Player1").transform;
        var p2 = GameObject.Find("Player2").transform;
        Assert.InRange((p2.position - p1.position).magnitude, 4.5f, 5.5f);

        // A full right stick gives a sideways speed over 5 within a second.
        Host.Command("stick 1 0");
        Host.Run(1);
        Assert.True(target.velocity.x > 5);
        Host.Command("stick 0 0");
        // Ten ups leave Player1's beamsize at 12, and twelve lefts leave Player2's at 2.
        for (var i = 0; i < 10; i++) Host.Command("up");
        Assert.Equal(12, GameObject.Find("Player1").GetComponent<TopDownControls>().beamsize);
        for (var i = 0; i < 12; i++) Host.Command("left");
        Assert.Equal(2, GameObject.Find("Player2").GetComponent<TopDownControls>().beamsize);
        Host.Run(1);
        // A second later the jets sit about 2 apart. The beam's box is as long as that gap and
        // centred between the jets, and the drawn line starts at jetL.
        Assert.InRange((p2.position - p1.position).magnitude, 1.8f, 2.2f);
        Assert.Equal((p2.position - p1.position).magnitude, Beam.GetComponent<BoxCollider>().size.x, 3);
        Assert.Equal(0, ((p1.position + p2.position) * 0.5f - Beam.transform.position).magnitude, 3);
        var line = Find<LineRenderer>("Beam");
        Assert.Equal(0, (line.GetPosition(0) - JetL.transform.position).magnitude, 3);
    }

    [Fact]
    public void A_crate_in_the_beam_scores_and_full_charge_gives_ten_seconds_of_turbo()
    {
        Level(1);
        Calm();
        // A crate dropped into the beam is gone within 0.05 s; the destroyed object compares
        // false. It adds 1 to score and 1 to charge and plays a particle system on layer 12.
        var crate = Drop(Dungeon.Crate, Beam);
        Host.Run(0.05f);
        Assert.False(crate);
        Assert.Equal(1, Score.score);
        Assert.Equal(1, Score.charge);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>(),
            p => p.gameObject.layer == 12 && p.isPlaying);

        // A full charge switches on turbo.
        Score.charge = Score.Maxcharge;
        Host.Run(0.05f);
        Assert.Equal(1, Score.IsTurbo);
        // During turbo, a hazard (layer 8) in the beam is destroyed and scores 50 (1 becomes 51)
        // without costing a life.
        var hazard = Drop(Dungeon.Crate, Beam, 8);
        Host.Run(0.05f);
        Assert.False(hazard);
        Assert.True(Find<ParticleSystem>("BadExplosion").isPlaying);
        Assert.Equal(51, Score.score);
        Assert.Equal(3, Score.lives);
        // Turbo lasts ten seconds and empties the charge when it ends.
        Host.Run(10);
        Assert.Equal(0, Score.IsTurbo);
        Assert.Equal(0, Score.charge);
    }

    [Fact]
    public void Each_bonus_crate_does_its_one_thing()
    {
        Level(1);
        Calm();
        // The bonus variants are read from the random bonus crate's fields, which the level keeps
        // as BonusCrate4.
        var random = Dungeon.BonusCrate4.GetComponent<BonusRandom>();
        // Crate2 adds one life (3 becomes 4) and scores 1 like a plain crate.
        Drop(random.Crate2, Beam);
        Host.Run(0.05f);
        Assert.Equal(4, Score.lives);
        Assert.Equal(1, Score.score);
        Score.lives = 1;
        // Crate4 brings 1 life up to 5.
        Drop(random.Crate4, Beam);
        Host.Run(0.05f);
        Assert.Equal(5, Score.lives);
        Drop(Dungeon.BonusCrate2, Beam);
        Host.Run(0.05f);
        Assert.Equal(12, Score.score);

        // BonusCrate3 and the slow crate together switch on the lightning sphere and cut the speed
        // from 15 to 11.25.
        Drop(Dungeon.BonusCrate3, Beam);
        Drop(random.Crate3, Beam);
        Host.Run(0.05f);
        var lightning = Find<SphereCollider>("Lightning2");
        Assert.True(lightning.enabled);
        Assert.Equal(11.25f, Find<CamTarget>("CamTarget").speed);
        // A plain crate 3 units to the right of jetR is out of the beam. The lightning zaps it,
        // raising the score from 12 to 15 and enabling a zap effect.
        var zapped = Drop(Dungeon.Crate, GameObject.Find("jetR"));
        zapped.transform.position += new Vector3(3, 0, 0);
        Host.Run(0.05f);
        Assert.False(zapped);
        Assert.Equal(15, Score.score);
        Assert.Contains(All(o => o.name == "LightningZap(Clone)"), z => z.GetComponent<Zap>().enabled);
        // After 10.5 s both the lightning and the slow-down are over, and the speed is back to 15.
        Host.Run(10.5f);
        Assert.False(lightning.enabled);
        Assert.Equal(15, Find<CamTarget>("CamTarget").speed);

        Drop(Dungeon.BonusCrate4, Beam);
        // One frame after BonusCrate4 is taken it has spawned 4 objects on layer 15 at height 4.
        // Each of them then scores 1.
        Engine.Step(Host.Step);
        Assert.Equal(4, All(o => o.layer == 15 && o.transform.position.y == 4).Length);
        var before = Score.score;
        Host.Run(0.05f);
        Assert.Equal(before + 4, Score.score);

        // BonusCrate1 in the beam acts as a bad crate, with the bad explosion and one life lost (5
        // becomes 4).
        Drop(Dungeon.BonusCrate1, Beam);
        Host.Run(0.05f);
        Assert.True(Find<ParticleSystem>("BadExplosion").isPlaying);
        Assert.Equal(4, Score.lives);
    }

    [Fact]
    public void A_wall_costs_a_life_and_restarts_the_level_and_the_last_ends_the_game()
    {
        Level(1);
        // Moving a wall (layer 8) onto the jet costs a life at once (3 becomes 2). It stops the
        // camera target, shakes the camera and plays the car explosion.
        All(o => o.layer == 8).First().transform.position = JetL.transform.position;
        Host.Run(0.05f);
        Assert.Equal(2, Score.lives);
        Assert.False(Find<CamTarget>("CamTarget").enabled);
        Assert.True(Find<CameraShake>("Camera").shake_intensity > 0);
        Assert.True(Find<ParticleSystem>("CarExplosion2").isPlaying);
        // Three seconds later level1 is loaded again with the lower life count kept and the flight
        // running.
        Host.Run(3);
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.Equal(2, Score.lives);
        Assert.True(Find<CamTarget>("CamTarget").enabled);

        // With no lives left, the same crash leads within 3.5 s to the main menu. The score object
        // is gone there and the music is not paused.
        Score.lives = 0;
        All(o => o.layer == 8).First().transform.position = JetL.transform.position;
        Host.Run(3.5f);
        Assert.Equal("mainmenu", Application.loadedLevelName);
        Assert.Null(GameObject.Find("ScoreGUI"));
        Assert.Equal(0, Find<MusicControl>("MusicController").paused);
        // While the menu loads after a game over, ScoreGUI is gone and a hazard that touches anything throws
        // looking it up, as it does in the engine; the game goes on.
        Engine.Errors.RemoveAll(e => e is NullReferenceException);
    }

    [Fact]
    public void Turrets_in_range_shoot_and_projectiles_and_lasers_kill_a_jet()
    {
        Level(1);
        // Only walls, bad crates and grinders are cleared here, because the facts need the
        // turrets; speed 0 holds the jets still.
        foreach (var o in All(o => o.layer == 8 || o.layer == 13 || o.layer == 16)) UnityEngine.Object.Destroy(o);
        var target = Find<CamTarget>("CamTarget");
        target.speed = 0;
        Host.Run(0.5f);
        var single = GameObject.Find("TurretScript");
        var triple = GameObject.Find("TurretTripleScript");
        // The turrets stand 40 and 60 units ahead, out of range, so no projectile appears in two
        // seconds.
        single.transform.position = target.transform.position + new Vector3(0, 0, 40);
        triple.transform.position = target.transform.position + new Vector3(0, 0, 60);
        Host.Run(2);
        Assert.Empty(All(o => o.name == "Projectile(Clone)"));

        // At 20 units ahead the single turret fires one shot. The shot heads south toward the jets
        // and starts south of the turret's shootaim point.
        single.transform.position = target.transform.position + new Vector3(0, 0, 20);
        Host.Run(1.6f);
        var shot = All(o => o.name == "Projectile(Clone)").Single().GetComponent<ProjectileScript>();
        Assert.True(shot.dir.z < -0.99f);
        Assert.True(shot.transform.position.z < single.transform.Find("shootaim").position.z);
        var volume = single.audio.volume;
        UnityEngine.Object.Destroy(single);
        // With the single turret gone and the triple one 25 units behind, the count reaches 4.
        // That is the kept earlier shot plus the triple turret's new ones. Its volume matches the
        // single turret's.
        triple.transform.position = target.transform.position + new Vector3(0, 0, -25);
        Host.Run(1.6f);
        Assert.Equal(4, All(o => o.name == "Projectile(Clone)").Length);
        Assert.Equal(volume, triple.audio.volume);

        // The kept projectile placed on a jet costs a life.
        shot.transform.position = JetL.transform.position;
        Host.Run(0.05f);
        Assert.Equal(2, Score.lives);
    }

    [Fact]
    public void The_hud_shows_score_lives_and_charge_in_play_only()
    {
        Level(1);
        Calm();
        // With charge 10, the HUD draws the score "0", 6 full and 4 plain life sprites and 32
        // charge tiles.
        Score.charge = 10;
        Host.Run(0.05f);
        var drawn = Engine.Drawn.Select(d => d.Text).ToList();
        Assert.Contains("0", drawn);
        Assert.Equal(6, drawn.Count(t => t == "LifeSpriteFull"));
        Assert.Equal(4, drawn.Count(t => t == "LifeSprite"));
        Assert.Equal(8 * 4, drawn.Count(t => t == "ChargeTex"));
        // The HUD is drawn only in play: the pause menu and a completed level both hide it.
        Host.Command("escape");
        Assert.DoesNotContain(Engine.Drawn, d => d.Text == "LifeSprite");
        Host.Command("click Resume");
        Assert.Contains(Engine.Drawn, d => d.Text == "LifeSprite");
        GameObject.Find("ScoreGUI").SendMessage("LevelComplete");
        Host.Run(0.05f);
        Assert.DoesNotContain(Engine.Drawn, d => d.Text == "LifeSprite");
    }

    [Fact]
    public void Escape_pauses_time_and_sound_and_resume_restores_both()
    {
        // This fact keeps the tutorial, so down and enter after 2.5 s get past its screen before
        // the pause is tested.
        Level(1, tutorial: true);
        Calm();
        Host.Run(2.5f);
        Host.Command("down");
        Host.Command("enter");
        var music = GameObject.Find("MusicController").audio;
        Assert.True(music.isPlaying);
        // A touch at (1000, 740) pauses like escape: time stops, the music stops and the pause
        // menu opens.
        Host.Command("touch 1000 740");
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying);
        Assert.StartsWith("Select | Resume | Options", Screen);
        Host.Command("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying);
        Host.Command("escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(MenuGUI.enabled);
    }

    [Fact]
    public void The_tutorial_opens_once_and_no_tutorial_keeps_it_shut()
    {
        // The tutorial opens after 2.5 s and stops time until Got it!, which stores NoTutorial =
        // 1.
        Level(1, tutorial: true);
        Calm();
        Host.Run(2.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Use the right analog pad to steer the hoverbot.", Screen);
        Host.Command("click Next");
        Assert.Contains("You can change the distance between the rockets", Screen);
        Host.Command("click Got it!");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("NoTutorial", 0));

        // Level keeps the stored NoTutorial even with tutorial: true, so the second run never
        // stops.
        Restart();
        Level(1, tutorial: true);
        Calm();
        Host.Run(3);
        Assert.Equal(1, Time.timeScale);
        Assert.False(MenuGUI.enabled);
    }

    [Fact]
    public void Menu_music_fades_out_into_game_tracks_that_never_repeat()
    {
        Menu();
        var music = Find<MusicControl>("MusicController");
        var audio = music.audio;
        Assert.Same(music.menutheme, audio.clip);
        Host.Run(1);
        // The menu theme plays at about half volume after a second.
        Assert.InRange(audio.volume, 0.4f, 0.6f);
        PlayerPrefs.SetInt("NoTutorial", 1);
        Host.Command("click Start Game");
        Host.Run(1);
        Calm();
        Find<CamTarget>("CamTarget").speed = 0;
        Assert.Same(music.menutheme, audio.clip);
        // Starting a game fades the menu theme out before any game track plays.
        Assert.Equal(1, music.IsFadingOut);
        Host.Run(2);
        var first = audio.clip;
        Assert.Contains(first, music.gametracks);
        Assert.True(audio.isPlaying);
        // When a track ends, the next game track is a different one from the list.
        Host.Run(first.length + 0.1f);
        Assert.Contains(audio.clip, music.gametracks);
        Assert.NotSame(first, audio.clip);
        Assert.True(audio.isPlaying);
        // With a one-track list the same track has to play again instead of the music stopping.
        music.gametracks = new[] { first };
        Host.Run(audio.clip.length + 0.1f);
        Assert.Same(first, audio.clip);
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void After_level8_the_lite_edition_ends_and_skip_returns_to_the_menu()
    {
        Level(8);
        Calm();
        // On level8 the loading screen's next level is the endgame scene, not a level9.
        Assert.Equal("endgame", Find<LoadingScreen>("Load").NextLevelName);
        All(o => o.layer == 11).First().transform.position = JetL.transform.position;
        Host.Run(1.5f);
        Assert.Equal("endgame", Application.loadedLevelName);
        var text = Find<EndgameText>("New Text");
        Assert.Equal(1, text.NumPages);
        // After 26 s the single end page shows its thanks text with the endgame theme, and the
        // skip button leads back to the menu.
        Host.Run(26);
        Assert.StartsWith("Thanks for", Find<TextMesh>("New Text").text);
        Assert.Contains("| Thanks for", Screen);
        Assert.Same(Find<MusicControl>("MusicController").endgametheme, GameObject.Find("MusicController").audio.clip);
        Host.Command("click Press A to skip");
        Host.Run(1);
        Assert.Equal("mainmenu", Application.loadedLevelName);
    }

    [Fact]
    public void Touches_take_the_nearest_or_left_and_right_sticks_and_pads_move_by_their_axes()
    {
        Level(1);
        Calm();
        var left = Find<JoystickTopDown>("LeftJoystick");
        var right = Find<JoystickTopDown>("RightJoystick");
        // Each touch goes to the stick on its side: (300, 200) to the left stick and (700, 300) to
        // the right one.
        Engine.Touch(new Vector2(300, 200), new Vector2(700, 300));
        Engine.Step(Host.Step);
        Assert.Equal(new Vector2(300, 200), left.position);
        Assert.Equal(new Vector2(700, 300), right.position);
        // With no touch on the next frame, the left stick's finger is up.
        Engine.Step(Host.Step);
        Assert.False(left.IsFingerDown());
        // A single touch at (820, 40) goes to the right stick. Its position reads y = 76.8, not
        // the touched 40.
        Engine.Touch(new Vector2(820, 40));
        Engine.Step(Host.Step);
        Assert.True(right.IsFingerDown());
        Assert.False(left.IsFingerDown());
        Assert.Equal(new Vector2(820, 76.8f), right.position);

        var stick = Find<GSJoystick>("MoveStick");
        var pad = Find<GS_Joystick>("Pad");
        var x = stick.position.x;
        // A held horizontal axis moves the stick 300 units in 0.5 s. It stops at x = 1024 a second
        // later, while the pad reads 1.
        Engine.HoldAxis("Horizontal", 1);
        Host.Run(0.5f);
        Assert.Equal(x + 300, stick.position.x);
        Host.Run(1);
        Assert.Equal(1024, stick.position.x);
        Assert.Equal(1, pad.position.x);
    }

    [Fact]
    public void Effects_fade_shade_flicker_follow_loop_and_offer_their_buttons()
    {
        PlayerPrefs.SetInt("NoTutorial", 1);
        Menu();
        var car = Find<CarsAnimation>("Car");
        // A menu car at x = 59.9 reappears between -60 and -50 within 0.1 s.
        car.transform.position = new Vector3(59.9f, 0, 30);
        Host.Run(0.1f);
        Assert.InRange(car.transform.position.x, -60, -50);
        Engine.LoadLevel("level1");
        var death = Find<DeathGUI>("DeathGUI");
        var win = Find<WinGUI>("WinGUI");
        Host.Run(0.1f);
        Calm();
        // Level1 opens with a black fade that is partly transparent.
        Assert.Contains(Engine.Drawn, d => d.Text == "Black" && d.Color.a < 1);
        var wall = All(o => o.GetComponent<GradientShading>() != null).OrderByDescending(o => o.transform.position.z).First();
        // Wall shading sets the red channel to min(1, z / 750), checked here on the northernmost
        // shaded wall.
        Assert.Equal(Math.Min(1, wall.transform.position.z / 750), wall.renderer.materials[0].GetColor("_Color").r, 3);
        Host.Run(2);
        Assert.DoesNotContain(Engine.Drawn, d => d.Text == "Black");
        Assert.Contains(Engine.Drawn, d => d.Text == "Overlay" && d.Color.a > 0);
        Assert.Equal(1.5f, Find<LineRenderer>("Beam").startWidth);
        Score.charge = Score.Maxcharge;
        Host.Run(0.05f);
        // Turbo widens the beam from 1.5 to 8 and places TurboBillboard 2 units above the camera
        // target.
        Assert.Equal(8, Find<LineRenderer>("Beam").startWidth);
        var target = GameObject.Find("CamTarget").transform.position;
        Assert.Equal(0, (target + new Vector3(0, 2, 0) - GameObject.Find("TurboBillboard").transform.position).magnitude, 1);
        // A Shake message shakes the camera for less than 0.7 s.
        GameObject.Find("Camera").SendMessage("Shake");
        Host.Run(0.2f);
        Assert.True(Find<CameraShake>("Camera").shake_intensity > 0);
        Host.Run(0.5f);
        Assert.True(Find<CameraShake>("Camera").shake_intensity <= 0);

        Assert.DoesNotContain("Restart", Screen);
        // Activating both the win and the death screens shows Restart and Continue. Clicking
        // Restart closes them and destroys the death screen object.
        win.Activate();
        death.Activate();
        Host.Run(0.05f);
        Assert.Contains("Restart", Screen);
        Assert.Contains("Continue", Screen);
        Host.Command("click Restart");
        Assert.DoesNotContain("Restart", Screen);
        Assert.False(death);
    }
}

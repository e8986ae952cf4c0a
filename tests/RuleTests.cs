/*
 * Checks, case by case, the rules that the JobTests facts rest on, each fact on a fresh engine
 * from GameTest. Fact one tests the high-score ranking. Fact two tests the life cap and the
 * slow-down window. Fact three tests charge during turbo and the rebuilt pooled explosion. Facts
 * four and five test what a bad crate and a grinder do on contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, related cases together.
public class RuleTests : GameTest
{
    [Fact]
    public void A_new_high_score_goes_in_at_its_rank_from_the_mouse_or_the_pad_and_one_that_beats_none_opens_nothing()
    {
        // The list starts as 50, 40, 30, 20, 10. Done with no typed name stores the score as
        // "Someone".
        for (var i = 0; i < 5; i++) PlayerPrefs.SetInt("TopScore" + i, 50 - 10 * i);
        Menu();
        var control = GameObject.Find("GUIControl");
        control.SendMessage("CheckScore", 60);
        Host.Command("click Done");
        Assert.Equal(new[] { 60, 50, 40, 30, 20 }, TopScores());
        Assert.Equal("Someone", PlayerPrefs.GetString("TopName0", ""));

        // A score of 25 replaces the last entry, 20.
        control.SendMessage("CheckScore", 25);
        Host.Command("click Done");
        Assert.Equal(new[] { 60, 50, 40, 30, 25 }, TopScores());

        // A score equal to the lowest entry beats none. It opens no name screen (ScreenMode 5) and
        // leaves time running.
        control.SendMessage("CheckScore", 25);
        Assert.NotEqual(5, MenuGUI.ScreenMode);
        Assert.Equal(1, Time.timeScale);

        control.SendMessage("CheckScore", 55);
        // The pad's a button finishes the name screen like Done, so 55 and 45 go in at their
        // ranks.
        Host.Command("a");
        control.SendMessage("CheckScore", 45);
        Host.Command("a");
        Assert.Equal(new[] { 60, 55, 50, 45, 40 }, TopScores());
    }

    [Fact]
    public void Lives_stop_at_five_and_a_second_slow_restarts_the_window_without_slowing_more()
    {
        Level(1);
        Calm();
        var random = Dungeon.BonusCrate4.GetComponent<BonusRandom>();
        Score.lives = 5;
        Drop(random.Crate2, Beam);
        Host.Run(0.05f);
        Assert.Equal(5, Score.lives);

        var target = Find<CamTarget>("CamTarget");
        // The second slow crate comes 6 s after the first and keeps the speed at 11.25 instead of
        // slowing further. The speed is still slow 12 s after the first crate and back to 15 at 17
        // s, so the window restarted at the second crate.
        Drop(random.Crate3, Beam);
        Host.Run(6);
        Drop(random.Crate3, Beam);
        Host.Run(0.05f);
        Assert.Equal(11.25f, target.speed);
        Host.Run(6);
        Assert.Equal(11.25f, target.speed);
        Host.Run(5);
        Assert.Equal(15, target.speed);
    }

    [Fact]
    public void Charge_does_not_build_in_turbo_and_a_destroyed_pooled_explosion_is_replaced()
    {
        Level(1);
        Calm();
        Score.charge = Score.Maxcharge;
        Host.Run(0.05f);
        // The pooled explosion is destroyed after turbo starts; the crate that follows must still
        // play one on layer 12.
        UnityEngine.Object.Destroy(GameObject.Find("Explosion"));
        Host.Run(0.05f);
        Drop(Dungeon.Crate, Beam);
        Host.Run(0.05f);
        Assert.Equal(1, Score.score);
        // In turbo a crate still scores but the charge stays at its maximum.
        Assert.Equal(Score.Maxcharge, Score.charge);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>(),
            p => p.gameObject.layer == 12 && p.isPlaying);
    }

    [Fact]
    public void A_jet_touching_a_bad_crate_sets_off_the_explosion_at_the_crate()
    {
        Level(1);
        Calm();
        Host.Run(1);
        // The bad crate is put on layer 10 and shifted 1.2 units west of jetL. Touching it plays
        // the bad explosion where the crate stands, leaves the crate in place and costs no life.
        var crate = Drop(Dungeon.BonusCrate1, JetL, 10);
        crate.transform.position += new Vector3(-1.2f, 0, 0);
        var at = crate.transform.position;
        Host.Run(0.05f);
        var explosion = Find<ParticleSystem>("BadExplosion");
        Assert.True(explosion.isPlaying);
        Assert.Equal(0, (explosion.transform.position - at).magnitude, 3);
        Assert.True(crate);
        Assert.Equal(3, Score.lives);
    }

    [Fact]
    public void A_grinder_bounces_inside_its_box_and_kills_through_the_beam()
    {
        Level(1);
        Calm(grinders: false);
        var grinder = (GrinderScript)UnityEngine.Object.FindObjectsOfType(typeof(GrinderScript)).Single();
        // The grinder is set into a 10 by 10 box. Over 60 steps of 0.05 s it stays within half a
        // unit of the box edges.
        grinder.startpos = new Vector2(-30, 100);
        grinder.endpos = new Vector2(-20, 110);
        grinder.transform.position = new Vector3(-25, 0, 105);
        for (var i = 0; i < 60; i++)
        {
            Host.Run(0.05f);
            var p = grinder.transform.position;
            Assert.InRange(p.x, -30.5f, -19.5f);
            Assert.InRange(p.z, 99.5f, 110.5f);
        }
        // Disabled so it stays put, the grinder placed in the beam still costs a life.
        grinder.enabled = false;
        grinder.transform.position = Beam.transform.position;
        Host.Run(0.05f);
        Assert.Equal(2, Score.lives);
    }
}

/*
 * Tests that drive the plug-in through the shared Scene helper. Each test builds a new scene,
 * plays frames at chosen times with chosen input, and checks the HUD's labels and chart bars, the
 * player's state and the objects added to the room. Option values are passed for a single step
 * through Scene.With, and the options test shows the default is back in force on the frame after.
 * The Collection attribute puts the class in one xUnit collection, whose tests never run in
 * parallel with each other.
 */
using System;
using System.Globalization;
using System.Linq;
using Menu.Remix.MixedUI;
using SlipperyPoles;
using UnityEngine;
using Xunit;
using static Player.AnimationIndex;

[Collection("Plug-in")]
public class PluginTests
{
    /// <summary>
    /// Every test reads this one options instance, so option values are shared state across the
    /// whole class.
    /// </summary>
    private static readonly SlipperyPolesOptions Options = Scene.Options;

    [Fact]
    public void LoadedPluginRegistersItsOptionsAndHooksThePlayer()
    {
        var scene = new Scene();
        Assert.IsType<SlipperyPolesOptions>(MachineConnector.GetRegisteredOI("zentevia_slipperypoles"));
        // One hop already shows "1" on the counter, which can only happen if the plug-in's update
        // hook runs on the player.
        scene.Hop(10f);
        Assert.Equal("1", scene.Counter.text);
        scene.Land(10f);
    }

    [Fact]
    public void OptionsPageBindsNineCheckBoxesThatApplyOnTheNextFrame()
    {
        Options.Initialize();
        OpTab tab = Assert.Single(Options.Tabs);
        Assert.Equal("Options", tab.name);
        Assert.Equal("Slippery Poles", ((OpLabel)tab.items[0]).text);
        var boxes = tab.items.OfType<OpCheckBox>().Select(box => box.config).ToArray();
        Assert.Equal(new[] { Options.BounceHop, Options.TipHop, Options.OldSlide, Options.Explode, Options.Stun, Options.ShowHops, Options.Horizontal, Options.Vertical, Options.Other }, boxes);
        Assert.Equal(new[] { "BounceHop", "TipHop", "OldSlide", "Explode", "Stun", "Hops", "Horizontal", "Vertical", "Other" }, boxes.Select(c => c.key));
        // These are the defaults: TipHop, BounceHop, ShowHops and all three grip boxes start on,
        // while OldSlide, Explode and Stun start off.
        Assert.Equal(new[] { true, true, false, false, false, true, true, true, true }, boxes.Select(c => c.Value));

        var scene = new Scene();
        scene.player.animation = GetUpOnBeam;
        // With Horizontal off for this frame, GetUpOnBeam is left alone. The frame at 917 runs
        // with the default, true, and turns it into HangFromBeam, so a changed box takes effect on
        // the very next frame.
        Scene.With(() => scene.Frame(20f, false), (Options.Horizontal, false));
        Assert.Equal(GetUpOnBeam, scene.player.animation);
        scene.Frame(20f, false);
        Assert.Equal(HangFromBeam, scene.player.animation);
    }

    [Fact]
    public void NewPlayerBuildsTheHudThatShowHopsOffHides()
    {
        var scene = new Scene();
        // A new scene's HUD holds 24 nodes. PrintHud in the example reads nodes 3 to 12 as the ten
        // chart bars.
        Assert.Equal(24, scene.hud.children.Count);
        Assert.Equal("(New Best!)", scene.NewBest.text);
        Assert.Equal("Best Hops: 0\nTotal Hops: 0\nTotal Time: 00:00:00.00", scene.Records.text);
        // The bars stand 11 apart from x 100, so bar 9 sits at 100 + 9 × 11 = 199.
        Assert.Equal(new[] { 100f, 111f, 199f }, new[] { scene.Bar(0).x, scene.Bar(1).x, scene.Bar(9).x });
        // NewBest is the only node hidden at the start. With ShowHops off, every node of a new
        // scene's HUD is hidden.
        Assert.Equal(new FNode[] { scene.NewBest }, scene.hud.children.Where(n => !n.isVisible));
        Scene.With(() => Assert.All(new Scene().hud.children, n => Assert.False(n.isVisible)), (Options.ShowHops, false));
    }

    [Fact]
    public void PoleHopsCountOncePerPressAndGrowTheBarOfTheirGap()
    {
        var scene = new Scene();
        scene.Hop(30f);
        float bar6 = scene.Bar(6).height, bar9 = scene.Bar(9).height;
        scene.Hop(30.2f);
        // Jump is still held 0.05 s after the hop at 30.2, and the counter stays at 2. A held
        // press therefore counts once.
        scene.Frame(30.25f, true);
        Assert.Equal("2", scene.Counter.text);
        // The 0.2 s gap from 30 to 30.2 grows bar 6 by 2. The 0.3 s gap from 30.2 to 30.5 grows
        // bar 9 by 2.
        Assert.Equal(bar6 + 2, scene.Bar(6).height);
        scene.Hop(30.5f);
        Assert.Equal("3", scene.Counter.text);
        Assert.Equal(bar9 + 2, scene.Bar(9).height);
        Assert.Equal(Color.white, scene.Counter.color);

        // A hop with no horizontal input turns the counter yellow. The same hop made after a
        // landing turns it red.
        scene.Hop(31f, x: 0);
        Assert.Equal(Color.yellow, scene.Counter.color);
        scene.Land(31f);
        scene.Hop(31f, x: 0);
        Assert.Equal(Color.red, scene.Counter.color);
    }

    [Fact]
    public void IndicatorSquaresAreBlackWhereTheirConditionHolds()
    {
        var scene = new Scene();
        scene.Hop(40f);
        // Each letter stands for one of the ten indicator squares. The pattern shifts with the
        // jump, x and y input of each frame.
        Assert.Equal("BBBBBWBBWW", scene.Squares);
        scene.Frame(40.1f, true, x: -1, y: 1);
        Assert.Equal("WWBWWBWBWB", scene.Squares);
        scene.Frame(40.2f, false, x: 0, y: -1);
        Assert.Equal("WWBWBWWWBW", scene.Squares);
        scene.Land(40.5f);
    }

    [Fact]
    public void StandingCrawlingDeathOrStunEndsTheStreakOnce()
    {
        foreach (var mode in new[] { Player.BodyModeIndex.Stand, Player.BodyModeIndex.Crawl, Player.BodyModeIndex.Dead, Player.BodyModeIndex.Stunned })
        {
            var scene = new Scene();
            scene.Hop(50f);
            scene.player.bodyMode = mode;
            // This frame ends the streak: the counter stays at "1" and turns red, and the time
            // label shows 50.25 − 50 = 0.25s. The further frame at 978 must leave the records
            // unchanged, so the end is counted once.
            scene.Frame(50.25f, false);
            string records = scene.Records.text;
            scene.Frame(50.5f, false);
            Assert.Equal(("1", Color.red, "0.25s", records), (scene.Counter.text, scene.Counter.color, scene.TimeLabel.text, scene.Records.text));
        }
    }

    [Fact]
    public void StreakEndAddsToTheRecordsAndCelebratesOnlyANewBest()
    {
        var scene = new Scene();
        scene.Hop(60f);
        scene.Land(60f);
        string[] records = scene.Records.text.Split('\n');
        int best = int.Parse(records[0].Substring("Best Hops: ".Length));
        int total = int.Parse(records[1].Substring("Total Hops: ".Length));
        double time = TimeSpan.ParseExact(records[2].Substring("Total Time: ".Length), @"hh\:mm\:ss\.ff", CultureInfo.InvariantCulture).TotalSeconds;
        int objects = scene.room.updateList.Count;

        // The loop makes best + 1 hops, one more than the standing best, 0.25 s apart from 1000.
        for (int i = 0; i <= best; i++)
            scene.Hop(1000f + i * 0.25f);
        // The streak runs from 1000 to 1000 + 3725.5 − time, so it adds 3725.5 − time seconds.
        // With the earlier total, the new total is 3725.5 s, which prints as 01:02:05.50.
        scene.Land((float)(1000 + 3725.5 - time));
        Assert.Equal($"Best Hops: {best + 1}\nTotal Hops: {total + best + 1}\nTotal Time: 01:02:05.50", scene.Records.text);
        Assert.True(scene.NewBest.isVisible);
        // A new best adds exactly one Explosion to the room.
        Assert.Single(scene.room.updateList.Skip(objects).OfType<Explosion>());

        objects = scene.room.updateList.Count;
        scene.Hop(5000f);
        scene.Land(5000f);
        Assert.False(scene.NewBest.isVisible);
        // A streak that beats no record hides NewBest and adds nothing to the room.
        Assert.Equal(objects, scene.room.updateList.Count);
    }

    [Fact]
    public void PerfectStreakTurnsTheCounterRainbowFromTheHundredthHop()
    {
        var scene = new Scene();
        for (int i = 0; i < 99; i++)
            scene.Hop(2000f + i * 0.2f);
        // Hop 98 comes at 2000 + 98 × 0.2 = 2019.6, so the counter is still white after 99 hops.
        // The hop at 2020 is the hundredth and gives a colour that is not white, yellow or red.
        Assert.Equal(Color.white, scene.Counter.color);
        scene.Hop(2020f);
        Assert.DoesNotContain(scene.Counter.color, new[] { Color.white, Color.yellow, Color.red });
        scene.Land(2021f);
    }

    [Fact]
    public void HoldingSpecOrMpClearsTheStreakDisplayButKeepsTheRecords()
    {
        foreach (bool spec in new[] { true, false })
        {
            var scene = new Scene();
            scene.Hop(3000f);
            scene.Hop(3000.2f);
            scene.Land(3000.5f);
            string records = scene.Records.text;
            // Holding either spec or mp empties the counter and time label and hides NewBest,
            // while the records text stays as it was.
            scene.Frame(3001f, false, spec: spec, mp: !spec);
            Assert.Equal(("", "", false, records), (scene.Counter.text, scene.TimeLabel.text, scene.NewBest.isVisible, scene.Records.text));
            // Every bar goes back to height 1 at y 100.
            Assert.All(Enumerable.Range(0, 10), i => Assert.Equal((1f, 100f), (scene.Bar(i).height, scene.Bar(i).y)));
        }
    }

    [Fact]
    public void BounceHopAddsThreeQuartersOfTheFallAfterTheHop()
    {
        foreach (bool bounce in new[] { false, true })
        {
            var scene = new Scene();
            Scene.With(() =>
            {
                scene.Frame(4000f, false);
                scene.Pose(50f, -8f);
                scene.Frame(4000f, true);
            }, (Options.BounceHop, bounce));
            Assert.Equal("1", scene.Counter.text);
            // The fall speed is 8. With BounceHop on, each chunk ends at −8 + 0.75 × 8 = −2. With
            // it off, the speed stays at −8.
            Assert.All(scene.player.bodyChunks, chunk => Assert.Equal(bounce ? -2f : -8f, chunk.vel.y));
            scene.Land(4000f);
        }
    }

    /// <summary>
    /// Columns: the grip, then the Horizontal, Vertical and Other boxes, OldSlide, then the
    /// animation and speeds expected after one frame started at (10, 5). Covered horizontal grips
    /// without OldSlide keep their animation, except that GetUpOnBeam becomes HangFromBeam, and
    /// lose 2% of x speed (10 → 9.8). A covered vertical climb loses 0.8 of y speed (5 → 4.2).
    /// Other covered cases go to None with speed unchanged. Rows whose box is off keep the grip.
    /// </summary>
    [Theory]
    [InlineData(StandOnBeam, true, false, false, false, StandOnBeam, 9.8f, 5f)]
    [InlineData(HangFromBeam, true, false, false, false, HangFromBeam, 9.8f, 5f)]
    [InlineData(GetUpOnBeam, true, false, false, false, HangFromBeam, 9.8f, 5f)]
    [InlineData(ClimbOnBeam, false, true, false, false, ClimbOnBeam, 10f, 4.2f)]
    [InlineData(HangUnderVerticalBeam, false, true, false, false, None, 10f, 5f)]
    [InlineData(BeamTip, false, true, false, false, None, 10f, 5f)]
    [InlineData(AntlerClimb, false, false, true, true, None, 10f, 5f)]
    [InlineData(VineGrab, false, false, true, true, None, 10f, 5f)]
    [InlineData(ZeroGPoleGrab, false, false, true, true, None, 10f, 5f)]
    [InlineData(StandOnBeam, true, false, false, true, None, 10f, 5f)]
    [InlineData(ClimbOnBeam, true, false, true, false, ClimbOnBeam, 10f, 5f)]
    [InlineData(VineGrab, true, true, false, true, VineGrab, 10f, 5f)]
    public void CoveredGripsAreUndone(Player.AnimationIndex grip, bool horizontal, bool vertical, bool other, bool oldSlide, Player.AnimationIndex after, float speedX, float speedY)
    {
        var scene = new Scene();
        scene.player.animation = grip;
        scene.player.bodyChunks[0].vel = scene.player.bodyChunks[1].vel = new Vector2(10f, 5f);
        // TipHop is turned off so that the BeamTip row is judged only as a grip.
        Scene.With(() => scene.Frame(21f, false), (Options.Horizontal, horizontal), (Options.Vertical, vertical), (Options.Other, other), (Options.OldSlide, oldSlide), (Options.TipHop, false));
        Assert.Equal(after, scene.player.animation);
        Assert.All(scene.player.bodyChunks, chunk =>
        {
            Assert.Equal(speedX, chunk.vel.x, 3);
            Assert.Equal(speedY, chunk.vel.y, 3);
        });
    }

    [Fact]
    public void TipHopBoostsOutOfABeamTipAndTheNextHopIsAMiss()
    {
        foreach (bool rivulet in new[] { false, true })
        {
            var scene = new Scene();
            scene.player.isRivulet = rivulet;
            scene.player.animation = BeamTip;
            scene.player.wantToJump = scene.player.canJump = 5;
            scene.Pose(47f, 0f);
            scene.Frame(5000f, false);
            // Rivulet leaves the tip at speeds 7 and 6, with jumpBoost 7 and penalty 3. Others
            // leave at 4.5 and 3.5, with 6 and 6. Both jump counters are cleared, seven WaterDrips
            // are added, and the animation stays BeamTip.
            Assert.Equal((rivulet ? 7f : 4.5f, rivulet ? 6f : 3.5f), (scene.player.bodyChunks[0].vel.y, scene.player.bodyChunks[1].vel.y));
            Assert.Equal((75f, 55f), (scene.player.bodyChunks[0].pos.y, scene.player.bodyChunks[1].pos.y));
            Assert.Equal((rivulet ? 7 : 6, rivulet ? 3 : 6, 0, 0), (scene.player.jumpBoost, scene.player.poleSkipPenalty, scene.player.wantToJump, scene.player.canJump));
            Assert.Equal(7, scene.room.updateList.OfType<WaterDrip>().Count());
            Assert.Equal(BeamTip, scene.player.animation);
        }

        var hopper = new Scene();
        hopper.Hop(5001f);
        // A pole-skip penalty of 2 set between two hops makes the second hop a miss: the count
        // stays at 1 and the counter turns yellow.
        hopper.player.poleSkipPenalty = 2;
        hopper.Hop(5001.2f);
        Assert.Equal(("1", Color.yellow), (hopper.Counter.text, hopper.Counter.color));
        hopper.Land(5001.5f);
    }

    [Fact]
    public void StunOnACoveredGripStunsAndTheNextFrameEndsTheStreak()
    {
        var scene = new Scene();
        scene.Hop(6000f);
        scene.player.animation = HangUnderVerticalBeam;
        Scene.With(() => scene.Frame(6000.25f, false), (Options.Stun, true));
        Assert.Equal(Player.BodyModeIndex.Stunned, scene.player.bodyMode);
        // The stun frame itself leaves the time label empty. The next frame ends the streak at
        // 6000.5 − 6000 = 0.5s and turns the counter red.
        Assert.Equal("", scene.TimeLabel.text);
        scene.Frame(6000.5f, false);
        Assert.Equal(("0.5s", Color.red), (scene.TimeLabel.text, scene.Counter.color));
    }

    [Fact]
    public void ExplodeOnACoveredGripLaunchesAndKillsThePlayer()
    {
        var scene = new Scene();
        var stuck = new AbstractPhysicalObject.AbstractObjectStick();
        scene.player.abstractPhysicalObject.stuckObjects.Add(stuck);
        scene.player.animation = HangUnderVerticalBeam;
        scene.player.bodyChunks[0].vel = scene.player.bodyChunks[1].vel = new Vector2(2f, 1f);
        Scene.With(() => scene.Frame(7000f, false), (Options.Explode, true));
        // A start speed of (2, 1) ends at (8, 16) on both chunks. The room gains 1 Explosion, 75
        // Sparks, 25 FlashingSmokes and 6 BombFragments, the stuck object is deactivated and the
        // player dies.
        Assert.All(scene.player.bodyChunks, chunk => Assert.Equal((8f, 16f), (chunk.vel.x, chunk.vel.y)));
        var added = scene.room.updateList;
        Assert.Equal((1, 75, 25, 6), (added.OfType<Explosion>().Count(), added.OfType<Spark>().Count(), added.OfType<Explosion.FlashingSmoke>().Count(), added.OfType<ScavengerBomb.BombFragment>().Count()));
        Assert.False(stuck.active);
        Assert.Equal(Player.BodyModeIndex.Dead, scene.player.bodyMode);
    }

    [Fact]
    public void RivuletHopsOffABeamBelowItsFeetAndAHeldTubeWormCanTakeThePress()
    {
        var scene = new Scene();
        scene.Hop(8000f);
        scene.Pose(62f, 0f);
        // From this pose a hop with no horizontal input is a miss, leaving the count at 1 and the
        // counter yellow. After isRivulet is set, the same hop counts.
        scene.Hop(8000.2f, x: 0);
        Assert.Equal(("1", Color.yellow), (scene.Counter.text, scene.Counter.color));
        scene.player.isRivulet = true;
        scene.Hop(8000.4f, x: 0);
        Assert.Equal("2", scene.Counter.text);
        scene.Land(8000.5f);

        var held = new Scene();
        held.player.grasps[1] = new Player.Grasp { grabbed = new TubeWorm { takesJump = true } };
        held.Hop(8001f);
        // A held tube worm that takes the jump press leaves the counter empty, so no hop is
        // counted.
        Assert.Equal("", held.Counter.text);
    }
}

/*
 * Makes Rain World poles slippery and counts consecutive hops off horizontal beams. On mod init
 * the plugin builds its options and hooks the player constructor and the player update. The
 * constructor hook builds static HUD labels and sprites. Each update checks for a hop before the
 * vanilla update runs, adds any bounce speed after it, and ends the streak when the slugcat
 * stands, crawls, dies or is stunned. It then undoes or alters pole grips according to the
 * options. Streak state lives in instance fields, while the HUD elements are static, so each newly
 * built player replaces the HUD the update writes to.
 */
using System;
using BepInEx;
using RWCustom;
using UnityEngine;

namespace SlipperyPoles
{
    /// <summary>
    /// The GUID here must match the one passed to MachineConnector.SetRegisteredOI so the options
    /// menu attaches to this plugin.
    /// </summary>
    [BepInPlugin("zentevia_slipperypoles", "Slippery Poles", "1.1")]
    public class SlipperyPoles : BaseUnityPlugin
    {
        /// <summary>
        /// Colour of the hop counter during a perfect streak of 100 or more hops; its channels are
        /// rewritten from sine waves every update.
        /// </summary>
        private Color Rainbow = new Color(0.5f, 0.5f, 0.5f);
        /// <summary>
        /// True when no streak is running, so the next hop starts a new one instead of adding to
        /// the old one.
        /// </summary>
        private bool ResetHops = true;
        /// <summary>
        /// Hops in the current streak; BestHops, TotalHops and TotalTime only change when a streak
        /// ends.
        /// </summary>
        private int Hops = 0;
        private int BestHops = 0;
        private int TotalHops = 0;
        private float StartTime = Time.time;
        /// <summary>
        /// Time of the last counted hop; the gap to the next hop picks a histogram bar.
        /// </summary>
        private float LastHopTime = 0f;
        private float TotalTime = 0f;
        /// <summary>
        /// Cleared by any jump press in the air that does not qualify as a hop; only a streak that
        /// stays perfect gets the rainbow counter.
        /// </summary>
        private bool Perfect = true;
        /// <summary>
        /// Extra upward speed from a falling hop, waiting to be added after the vanilla update when
        /// BounceHop is on.
        /// </summary>
        private float DownSpeed = 0f;
        /// <summary>
        /// Head-chunk velocity saved before the vanilla update, so the horizontal slide can carry
        /// over the speed the grip would otherwise take away.
        /// </summary>
        private float SpeedX = 0f;
        private float SpeedY = 0f;

        public SlipperyPoles()
        {
            try
            {
                // A failure here is only logged; Options is built again during mod init.
                Options = new SlipperyPolesOptions(this, Logger);
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        private void OnEnable()
        {
            On.RainWorld.OnModsInit += RainWorldOnOnModsInit;
        }

        private void RainWorldOnOnModsInit(On.RainWorld.orig_OnModsInit orig, RainWorld self)
        {
            orig(self);
            // OnModsInit can run more than once, and the guard keeps the player hooks from being
            // added twice.
            if (IsInit) return;
            try
            {
                IsInit = true;
                // Replaces the Options instance created in the constructor, and that new instance
                // is the one registered below.
                Options = new SlipperyPolesOptions(this, Logger);
                On.Player.ctor += Player_ctor;
                On.Player.Update += PlayerOnUpdate;
                MachineConnector.SetRegisteredOI("zentevia_slipperypoles", Options);
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        private SlipperyPolesOptions Options;
        private bool IsInit;

        /// <summary>
        /// Counts one hop, and starts a new streak first if the last one has ended.
        /// </summary>
        private void onPoleHop(Player self)
        {
            // Only a falling hop stores bounce speed, at three quarters of the fall speed: a head
            // velocity of -8 gives a DownSpeed of 6.
            if (self.bodyChunks[0].vel.y < 0)
            {
                DownSpeed = -self.bodyChunks[0].vel.y * 0.75f;
            }
            
            if (ResetHops)
            {
                Hops = 0;
                ResetHops = false;
                StartTime = Time.time;
                Perfect = true;
                infoText.color = Color.white;
                infoSubText.text = "";
                newBestText.isVisible = false;
                // Clears the ten timing bars back to their flat one-unit starting state.
                for (int i = 0; i < 10; i++)
                {
                    Boxes[i].height = 1;
                    Boxes[i].y = 100;
                }
            }
            Hops++;
            infoText.text = Hops.ToString();
            // The seconds since the last hop times 30 pick the bar, so a gap of 0.2 s goes to bar
            // 6. On the first hop of a streak the gap is measured from the previous streak's last
            // hop, so it usually lands in bar 9 after the clamp.
            int bar = (int)Mathf.Round((Time.time - LastHopTime) * 30);
            LastHopTime = Time.time;
            bar = Mathf.Min(Mathf.Max(bar, 0), 9);
            // Growing the height by 2 and raising y by 1 keeps the bar's bottom edge fixed,
            // because FSprite is centred by default.
            Boxes[bar].height += 2;
            Boxes[bar].y += 1;
        }

        private void PlayerOnUpdate(On.Player.orig_Update orig, Player self, bool eu)
        {
            // True only on the frame the jump button goes down, not while it is held.
            var jumpPressed = self.input[0].jmp && !self.input[1].jmp;
            var inHopPose = false;
            var feetOnBeam = false;
            if (jumpPressed)
            {
                // When holding a grapple worm, its JumpButton decides whether the press counts as
                // a jump; the first grasp is checked before the second.
                if (self.grasps[0] != null && self.grasps[0].grabbed is TubeWorm)
                {
                    jumpPressed = (self.grasps[0].grabbed as TubeWorm).JumpButton(self);
                }
                else if (self.grasps[1] != null && self.grasps[1].grabbed is TubeWorm)
                {
                    jumpPressed = (self.grasps[1].grabbed as TubeWorm).JumpButton(self);
                }
            }
            
            // The hop tests only run when vanilla has no queued jump.
            if (self.wantToJump <= 0 && jumpPressed)
            {
                // Needs an upright slugcat with no animation, feet moving less than 20 units this
                // frame and rising slower than 5, and head more than 5 units above feet.
                inHopPose = self.standing && self.animation == Player.AnimationIndex.None && Mathf.Abs(self.bodyChunks[1].lastPos.y - self.bodyChunks[1].pos.y) < 20.0f && self.bodyChunks[1].vel.y < 5 && self.bodyChunks[0].pos.y > self.bodyChunks[1].pos.y + 5;
                if (self.isRivulet)
                {
                    // Rivulet uses a looser pose test that also allows flips, rocket jumps and
                    // rolls, and it skips the standing and head-above-feet checks.
                    inHopPose = Mathf.Abs(self.bodyChunks[1].lastPos.y - self.bodyChunks[1].pos.y) < 50 && self.bodyChunks[1].vel.y < 15 && (self.animation == Player.AnimationIndex.None || self.animation == Player.AnimationIndex.Flip || self.animation == Player.AnimationIndex.RocketJump || self.animation == Player.AnimationIndex.Roll);
                }
                // The slugcat must touch no surface on either chunk, and two tiles relative to the
                // player, given by IsTileSolid(1, -1, 0) and IsTileSolid(1, 1, 0), must not be
                // solid.
                if (inHopPose && self.bodyMode == Player.BodyModeIndex.Default && self.bodyChunks[1].ContactPoint.y == 0 && self.bodyChunks[0].ContactPoint.y == 0 && self.bodyChunks[1].ContactPoint.x == 0 && self.bodyChunks[0].ContactPoint.x == 0 && !self.IsTileSolid(1, -1, 0) && !self.IsTileSolid(1, 1, 0))
                {
                    // The feet must be in a horizontal-beam tile with left or right held, and
                    // within 7.5 units of the tile's centre line at either this or last frame's
                    // position.
                    feetOnBeam = self.room.GetTile(self.bodyChunks[1].pos).horizontalBeam && self.input[0].x != 0 && Mathf.Min(Mathf.Abs(self.room.MiddleOfTile(self.bodyChunks[1].pos).y - self.bodyChunks[1].pos.y), Mathf.Abs(self.room.MiddleOfTile(self.bodyChunks[1].pos).y - self.bodyChunks[1].lastPos.y)) < 7.5f;
                    if (self.isRivulet)
                    {
                        // Rivulet also counts a beam one step (10 units) below the feet, needs no
                        // horizontal input, and gets a 22.5-unit tolerance.
                        feetOnBeam = (self.room.GetTile(self.bodyChunks[1].pos).horizontalBeam || self.room.GetTile(new Vector2(self.bodyChunks[1].pos.x, self.bodyChunks[1].pos.y - 10f)).horizontalBeam) && Mathf.Min(Mathf.Abs(self.room.MiddleOfTile(self.bodyChunks[1].pos).y - self.bodyChunks[1].pos.y), Mathf.Abs(self.room.MiddleOfTile(self.bodyChunks[1].pos).y - self.bodyChunks[1].lastPos.y)) < 22.5f;
                    }

                    // Holding up blocks the hop, as does a poleSkipPenalty of 2 or more.
                    if (feetOnBeam && self.input[0].y <= 0 && self.poleSkipPenalty - 1 < 1)
                    {
                        onPoleHop(self);
                    }
                    else
                    {
                        // A qualifying airborne jump press that misses the beam costs the perfect
                        // status; yellow marks this unless the counter already shows red for a
                        // broken streak.
                        Perfect = false;
                        if (infoText.color != Color.red)
                        {
                            infoText.color = Color.yellow;
                        }
                    }
                }
            }

            // Ten indicator sprites under the bars show each hop condition for this frame in black
            // when true, so a maintainer can see which check failed.
            States[0].color = jumpPressed ? Color.black : Color.white;
            States[1].color = inHopPose ? Color.black : Color.white;
            States[2].color = (self.bodyMode == Player.BodyModeIndex.Default && self.bodyChunks[1].ContactPoint.y == 0 && self.bodyChunks[0].ContactPoint.y == 0 && self.bodyChunks[1].ContactPoint.x == 0 && self.bodyChunks[0].ContactPoint.x == 0 && !self.IsTileSolid(1, -1, 0) && !self.IsTileSolid(1, 1, 0)) ? Color.black : Color.white;
            States[3].color = feetOnBeam ? Color.black : Color.white;
            States[4].color = (self.input[0].y <= 0 && self.poleSkipPenalty - 1 < 1) ? Color.black : Color.white;
            States[5].color = self.input[0].x < 0 ? Color.black : Color.white;
            States[6].color = self.input[0].x > 0 ? Color.black : Color.white;
            States[7].color = self.input[0].jmp ? Color.black : Color.white;
            States[8].color = self.input[0].y < 0 ? Color.black : Color.white;
            States[9].color = self.input[0].y > 0 ? Color.black : Color.white;

            // Rainbow only shows for an ongoing perfect streak of at least 100 hops.
            if (Perfect && !ResetHops && Hops >= 100)
            {
                // Hops / 99 is integer division, so the speed-up is 1 for 100 to 197 hops and 2
                // from 198.
                float phase = (StartTime - Time.time) * (Hops / 99);
                Rainbow[0] = Mathf.Sin(phase);
                Rainbow[1] = Mathf.Sin(phase * 2);
                Rainbow[2] = Mathf.Sin(-phase);
                infoText.color = Rainbow;
            }
            
            // Either of these inputs clears the HUD text and bars but leaves the streak counters
            // alone.
            if (self.input[0].spec || self.input[0].mp)
            {
                infoText.text = "";
                infoSubText.text = "";
                newBestText.isVisible = false;
                for (int i = 0; i < 10; i++)
                {
                    Boxes[i].height = 1;
                    Boxes[i].y = 100;
                }
            }
            
            SpeedX = self.bodyChunks[0].vel.x;
            SpeedY = self.bodyChunks[0].vel.y;
            
            // The vanilla update runs between the hop check and the bounce, so the jump it starts
            // gets the extra speed added on top.
            orig(self, eu);
            
            if (Options.BounceHop.Value)
            {
                // Both chunks get the same boost so the body is not stretched, and clearing it
                // makes it apply only once.
                self.bodyChunks[0].vel.y += DownSpeed;
                self.bodyChunks[1].vel.y += DownSpeed;
                DownSpeed = 0f;
            }
            
            // Any of these body modes means the slugcat is no longer chaining hops, so an active
            // streak ends here.
            if (self.bodyMode == Player.BodyModeIndex.Stand || self.bodyMode == Player.BodyModeIndex.Crawl || self.bodyMode == Player.BodyModeIndex.Dead || self.bodyMode == Player.BodyModeIndex.Stunned)
            {
                if (!ResetHops && Hops > 0)
                {
                    ResetHops = true;
                    infoText.text = Hops.ToString();
                    infoText.color = Color.red;
                    // The streak's length in seconds, rounded to two decimals, so 3.456 s shows as
                    // "3.46s".
                    infoSubText.text = (Mathf.Round((Time.time - StartTime) * 100f) / 100f).ToString() + "s";
                    TotalHops += Hops;
                    TotalTime += Time.time - StartTime;
                    if (Hops > BestHops)
                    {
                        BestHops = Hops;
                        if (Options.ShowHops.Value)
                        {
                            newBestText.isVisible = true;
                            Color color = Color.white;
                            Vector2 pos = self.bodyChunks[1].pos;
                            // The new-best celebration reuses the explosion visuals and sound
                            // without applying the Explode option's damage or death.
                            self.room.AddObject(new SootMark(self.room, pos, 80f, true));
                            self.room.AddObject(new Explosion(self.room, self, pos, 7, 250f, 6.2f, 2f, 280f, 0.25f, null, 0.7f, 160f, 1f));
                            self.room.AddObject(new Explosion.ExplosionLight(pos, 280f, 1f, 7, color));
                            self.room.AddObject(new Explosion.ExplosionLight(pos, 230f, 1f, 3, Color.white));
                            self.room.AddObject(new ExplosionSpikes(self.room, pos, 14, 30f, 9f, 7f, 170f, color));
                            self.room.AddObject(new ShockWave(pos, 330f, 0.045f, 5, false));
                            self.room.PlaySound(SoundID.Bomb_Explode, pos, self.abstractPhysicalObject);
                        }
                    }
                    String totalTimeText = "00:00:00.00";
                    // Splits the total into hh:mm:ss.cc; for example, 3725.46 s gives hr 1, min 2,
                    // s 5 and ms 46, shown as "01:02:05.46".
                    float sec = Mathf.Round(TotalTime * 100) / 100;
                    if (sec > 0)
                    {
                        float hr = Mathf.Floor(sec / 3600);
                        float min = Mathf.Floor((sec / 60) - hr * 60);
                        float s = Mathf.Floor(sec - hr * 3600 - min * 60);
                        float ms = Mathf.Round((sec - hr * 3600 - min * 60 - s) * 100);
                        totalTimeText = hr.ToString("00") + ":" + min.ToString("00") + ":" + s.ToString("00") + "." + ms.ToString("00");
                    }
                    infoExtraText.text = "Best Hops: " + BestHops.ToString() + "\nTotal Hops: " + TotalHops.ToString() + "\nTotal Time: " + totalTimeText;
                }
            }
            
            // undoGrip says this frame's pole grip should be undone, based on which option covers
            // the current animation.
            bool undoGrip = false;
            // Horizontal-beam animations always turn the counter red, even when the Horizontal
            // option leaves the grip alone.
            if (self.animation == Player.AnimationIndex.StandOnBeam || self.animation == Player.AnimationIndex.HangFromBeam || self.animation == Player.AnimationIndex.GetUpOnBeam)
            {
                undoGrip = Options.Horizontal.Value;
                infoText.color = Color.red;
            }
            else if (self.animation == Player.AnimationIndex.ClimbOnBeam || self.animation == Player.AnimationIndex.HangUnderVerticalBeam || self.animation == Player.AnimationIndex.BeamTip)
            {
                undoGrip = Options.Vertical.Value;
            }
            else if (self.animation == Player.AnimationIndex.AntlerClimb || self.animation == Player.AnimationIndex.VineGrab || self.animation == Player.AnimationIndex.ZeroGPoleGrab) //Not all these have to do with the slippery poles mechanic, but should be fine?
            {
                undoGrip = Options.Other.Value;
            }

            // A tip hop runs every frame spent in BeamTip. It clears undoGrip so the slide code
            // below cannot remove the boost it just set.
            if (Options.TipHop.Value && self.animation == Player.AnimationIndex.BeamTip)
            {
                // Sets the upward speed outright rather than adding to it, with Rivulet getting
                // more.
                self.bodyChunks[0].vel.y = self.isRivulet ? 7f : 4.5f;
                self.bodyChunks[1].vel.y = self.isRivulet ? 6f : 3.5f;
                for (int i = 0; i < 7; i++)
                {
                    // Seven drips per frame spray sideways against the slugcat's horizontal motion
                    // as a visual cue.
                    self.room.AddObject(new WaterDrip(self.mainBodyChunk.pos + new Vector2(self.mainBodyChunk.rad * self.mainBodyChunk.vel.x, 0f), RWCustom.Custom.DegToVec(UnityEngine.Random.value * 180f * -self.mainBodyChunk.vel.x) * Mathf.Lerp(10f, 17f, UnityEngine.Random.value), false));
                }
                // Snaps the feet to 5 units above the tile centre, and moves the head by the same
                // amount so the body keeps its shape.
                float lift = self.room.MiddleOfTile(self.bodyChunks[1].pos).y + 5 - self.bodyChunks[1].pos.y;
                self.bodyChunks[1].pos.y += lift;
                self.bodyChunks[0].pos.y += lift;
                self.jumpBoost = self.isRivulet ? 7 : 6;
                // A penalty of 2 or more makes the hop check above fail, so a tip hop is not also
                // counted as a beam hop until it falls back.
                self.poleSkipPenalty = self.isRivulet ? 3 : 6;
                self.room.PlaySound(SoundID.Slugcat_From_Horizontal_Pole_Jump, self.bodyChunks[1]);
                // Clearing these keeps vanilla from starting another jump on top of the boost.
                self.wantToJump = 0;
                self.canJump = 0;
                undoGrip = false;
            }
            
            if (undoGrip)
            {
                // OldSlide drops every grip animation, so the vanilla falling sprite shows.
                if (Options.OldSlide.Value)
                {
                    self.animation = Player.AnimationIndex.None;
                }
                else
                {
                    if (self.animation == Player.AnimationIndex.HangUnderVerticalBeam || self.animation == Player.AnimationIndex.BeamTip)
                    {
                        self.animation = Player.AnimationIndex.None; //Slug gets stuck while vertically hanging, so its removed
                    }
                    else if (self.animation == Player.AnimationIndex.ClimbOnBeam)
                    {
                        self.bodyChunks[0].vel.y -= 0.8f; //Super fast speed causes it to not climb up (idk why its hardcoded 1.5f speed) so its always at 7.5f. This safeguard makes it be within the range for it to start climbing again
                        self.bodyChunks[1].vel.y -= 0.8f;
                    }
                    else if (self.animation == Player.AnimationIndex.HangFromBeam || self.animation == Player.AnimationIndex.StandOnBeam || self.animation == Player.AnimationIndex.GetUpOnBeam)
                    {
                        if (self.animation == Player.AnimationIndex.GetUpOnBeam)
                        {
                            // Getting up onto the beam is turned back into hanging, so the slugcat
                            // keeps sliding along instead of climbing on top.
                            self.animation = Player.AnimationIndex.HangFromBeam;
                        }
                        
                        // Restores 98% of the speed from before the vanilla update, so 10 becomes
                        // 9.8. Since SpeedX is taken fresh from the velocity each frame, the loss
                        // compounds over a slide.
                        SpeedX = SpeedX * 0.98f;
                        self.bodyChunks[0].vel.x = SpeedX;
                        self.bodyChunks[1].vel.x = SpeedX;
                    }
                }
                
                if (Options.Stun.Value)
                {
                    // Runs on every frame that a grip is undone, not just once per grab.
                    self.Stun(40);
                }
                
                if (Options.Explode.Value)
                {
                    Color color = new Color(1f, 0.4f, 0.3f);
                    Vector2 pos = self.bodyChunks[1].pos;
                    // Launches the body upward and multiplies horizontal speed by four before
                    // death so the explosion throws it.
                    self.bodyChunks[0].vel.y += 15;
                    self.bodyChunks[1].vel.y += 15;
                    self.bodyChunks[0].vel.x *= 4;
                    self.bodyChunks[1].vel.x *= 4;
                    self.room.AddObject(new SootMark(self.room, pos, 80f, true));
                    self.room.AddObject(new Explosion(self.room, self, pos, 7, 250f, 6.2f, 2f, 280f, 0.25f, null, 0.7f, 160f, 1f));
                    self.room.AddObject(new Explosion.ExplosionLight(pos, 280f, 1f, 7, color));
                    self.room.AddObject(new Explosion.ExplosionLight(pos, 230f, 1f, 3, Color.white));
                    self.room.AddObject(new ExplosionSpikes(self.room, pos, 14, 30f, 9f, 7f, 170f, color));
                    self.room.AddObject(new ShockWave(pos, 330f, 0.045f, 5, false));
                    for (int i = 0; i < 25; i++)
                    {
                        Vector2 direction = RWCustom.Custom.RNV();
                        // If the spray direction points into a wall 20 units away, flip it when
                        // the opposite side is open; otherwise pick a new random direction, which
                        // is not checked again.
                        if (self.room.GetTile(pos + direction * 20f).Solid)
                        {
                            if (!self.room.GetTile(pos - direction * 20f).Solid)
                            {
                                direction *= -1f;
                            }
                            else
                            {
                                direction = RWCustom.Custom.RNV();
                            }
                        }
                        for (int j = 0; j < 3; j++)
                        {
                            self.room.AddObject(new Spark(pos + direction * Mathf.Lerp(30f, 60f, UnityEngine.Random.value), direction * Mathf.Lerp(7f, 38f, UnityEngine.Random.value) + RWCustom.Custom.RNV() * 20f * UnityEngine.Random.value, Color.Lerp(color, Color.white, UnityEngine.Random.value), null, 11, 28));
                        }
                        self.room.AddObject(new Explosion.FlashingSmoke(pos + direction * 40f * UnityEngine.Random.value, direction * Mathf.Lerp(4f, 20f, Mathf.Pow(UnityEngine.Random.value, 2f)), 1f + 0.05f * UnityEngine.Random.value, Color.white, color, UnityEngine.Random.Range(3, 11)));
                    }
                    for (int l = 0; l < 6; l++)
                    {
                        // Each of the six fragments gets its own sixth of the circle, jittered
                        // within that sector, so they spread all around.
                        self.room.AddObject(new ScavengerBomb.BombFragment(pos, RWCustom.Custom.DegToVec(((l + UnityEngine.Random.value) / 6f) * 360f) * Mathf.Lerp(18f, 38f, UnityEngine.Random.value)));
                    }
                    self.room.ScreenMovement(pos, default(Vector2), 1.3f);
                    // Frees anything stuck to the player before it dies.
                    for (int k = 0; k < self.abstractPhysicalObject.stuckObjects.Count; k++)
                    {
                        self.abstractPhysicalObject.stuckObjects[k].Deactivate();
                    }
                    self.room.PlaySound(SoundID.Bomb_Explode, pos, self.abstractPhysicalObject);
                    self.Die();
                }
            }
        }

        /// <summary>
        /// Ten histogram bars; bar i collects hops whose gap rounded to i thirtieths of a second,
        /// and bar 9 also takes all longer gaps.
        /// </summary>
        private static FSprite[] Boxes = new FSprite[10];

        /// <summary>
        /// Ten condition indicators drawn in a row under the bars; index meanings are set in
        /// PlayerOnUpdate.
        /// </summary>
        private static FSprite[] States = new FSprite[10];

        /// <summary>
        /// HUD labels are static and rebuilt by every player constructor, so the update always
        /// writes to the most recently built set.
        /// </summary>
        private static FLabel infoText;
        private static FLabel infoSubText; 
        private static FLabel newBestText;
        private static FLabel infoExtraText;

        private void Player_ctor(
            On.Player.orig_ctor orig,
            Player self,
            AbstractCreature abstractCreature,
            World world)
        {
            // The HUD is built after the vanilla constructor so self.room and its camera are ready
            // to use.
            orig(self, abstractCreature, world);
            
            // Visibility follows ShowHops only at creation, so toggling the option affects players
            // built afterward. Mathf.Max(0.6f, 0.2f) always gives 0.6.
            infoText = new FLabel(Custom.GetFont(), "")
            {
                alpha = Mathf.Max(0.6f, 0.2f),
                color = Color.red,
                x = Screen.width / 2,
                y = 100f,
                scale = 4,
                alignment = FLabelAlignment.Center,
                isVisible = Options.ShowHops.Value
            };
            // Everything goes into the first camera's HUD container.
            self.room.world.game.cameras[0].ReturnFContainer("HUD").AddChild(infoText);
            
            infoSubText = new FLabel(Custom.GetFont(), "")
            {
                alpha = Mathf.Max(0.6f, 0.2f),
                color = Color.red,
                x = Screen.width / 2,
                y = 70f,
                scale = 2,
                alignment = FLabelAlignment.Center,
                isVisible = Options.ShowHops.Value
            };
            self.room.world.game.cameras[0].ReturnFContainer("HUD").AddChild(infoSubText);
            
            newBestText = new FLabel(Custom.GetFont(), "(New Best!)")
            {
                alpha = Mathf.Max(0.6f, 0.2f),
                color = Color.yellow,
                x = Screen.width / 2,
                y = 50f,
                scale = 2,
                alignment = FLabelAlignment.Center,
                isVisible = false
            };
            self.room.world.game.cameras[0].ReturnFContainer("HUD").AddChild(newBestText);

            // Bars sit 11 units apart, 10 wide with a 1-unit gap, starting at x 100, and are flat
            // at height 1 until hops grow them.
            for (int i = 0; i < 10; i++)
                Boxes[i] = new FSprite("Futile_White", true)
                {
                    alpha = Mathf.Max(0.6f, 0.2f),
                    color = Color.white,
                    x = 100 + i * 11,
                    y = 100,
                    width = 10f,
                    height = 1,
                    isVisible = Options.ShowHops.Value
                };
            
            for (int i = 0; i < 10; i++)
                self.room.world.game.cameras[0].ReturnFContainer("HUD").AddChild(Boxes[i]);
            
            infoExtraText = new FLabel(Custom.GetFont(), "Best Hops: 0\nTotal Hops: 0\nTotal Time: 00:00:00.00")
            {
                alpha = Mathf.Max(0.6f, 0.2f),
                color = Color.white,
                x = 100,
                y = 65,
                scale = 1,
                alignment = FLabelAlignment.Left,
                isVisible = Options.ShowHops.Value
            };
            self.room.world.game.cameras[0].ReturnFContainer("HUD").AddChild(infoExtraText);

            // Same columns as the bars but 5 units lower and 4 tall, so each indicator lines up
            // under its bar.
            for (int i = 0; i < 10; i++)
                States[i] = new FSprite("Futile_White", true)
                {
                    alpha = Mathf.Max(0.6f, 0.2f),
                    color = Color.white,
                    x = 100 + i * 11,
                    y = 95,
                    width = 10f,
                    height = 4,
                    isVisible = Options.ShowHops.Value
                };
            
            for (int i = 0; i < 10; i++)
                self.room.world.game.cameras[0].ReturnFContainer("HUD").AddChild(States[i]);
        }
    }
}

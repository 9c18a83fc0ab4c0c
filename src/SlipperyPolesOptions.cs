/*
 * Holds the mod's nine on/off settings and builds their Remix options page. The constructor binds
 * each Configurable to a config key with a default and a description, and the plugin reads each
 * .Value during every player update. Initialize lays out one tab with a title and a
 * checkbox-and-label pair per setting, 30 units apart from y 500 down to 260. Changed values take
 * effect on the next read, except ShowHops, which is read when the HUD is built and again when a
 * new best triggers its effects.
 */
using BepInEx.Logging;
using Menu.Remix.MixedUI;
using UnityEngine;

namespace SlipperyPoles
{
    public class SlipperyPolesOptions : OptionInterface
    {
        /// <summary>
        /// Kept for logging, though the shown methods never write to it.
        /// </summary>
        private readonly ManualLogSource Logger;
        private UIelement[] UIArrPlayerOptions;

        /// <summary>
        /// Takes the plugin instance but does not use it.
        /// </summary>
        public SlipperyPolesOptions(SlipperyPoles mod, ManualLogSource Logger)
        {
            this.Logger = Logger;
            
            // The first argument of each Bind is the key the value is saved under, and changing it
            // would reset that setting for existing users.
            BounceHop = this.config.Bind("BounceHop", true, new ConfigurableInfo("Jumping on poles while falling bounces you at the speed you were falling",
                null, "",
                "Bounce Hop"));

            TipHop = this.config.Bind("TipHop", true, new ConfigurableInfo("Jumping on the end of poles gives bonus height to your slide",
                null, "",
                "Tip Hop"));

            OldSlide = this.config.Bind("OldSlide", false, new ConfigurableInfo("Changes the slide animation to the vanilla sprite",
                null, "",
               "Old Slide"));

            Explode = this.config.Bind("Explode", false, new ConfigurableInfo("Detonate on hop??? (this will kill the slugcat)",
                null, "",
                "MURDER"));

            // The Stun handler stuns the slugcat for 40 ticks on every frame a grip is undone.
            Stun = this.config.Bind("Stun", false, new ConfigurableInfo("Does stuns all the time lmao just uncheck, its a joke",
                null, "",
               "test"));

            // The saved key is "Hops", not the field name, and the plugin checks it both when
            // building the HUD and when deciding on the new-best effects.
            ShowHops = this.config.Bind("Hops", true, new ConfigurableInfo("Shows the amount of consective hops you've made",
                null, "",
               "Show Hops"));
            
            Horizontal = this.config.Bind("Horizontal", true, new ConfigurableInfo("Hopping off with a horizontal pole gets rid of slowdown",
                null, "",
               "Horizontal"));
            
            Vertical = this.config.Bind("Vertical", true, new ConfigurableInfo("Hopping off with a vertical pole gets rid of slowdown",
                null, "",
               "Vertical"));
            
            // Covers the AntlerClimb, VineGrab and ZeroGPoleGrab animations in the plugin's
            // update.
            Other = this.config.Bind("Other", true, new ConfigurableInfo("Hopping off from other types of poles gets rid of slowdown. Is not recommended as this could render the range hitboxes useless.",
                null, "",
               "Vine/Rail/Antlers/ZeroG"));
        }

        public override void Initialize()
        {
            // Each checkbox sits at x 20, with its label at x 60 on the same row. Adding a setting
            // means adding another pair 30 units lower.
            UIArrPlayerOptions = new UIelement[]{
                new OpLabel(new Vector2(20f, 560f), new Vector2(460f, 30f), "Slippery Poles", bigText: true),
                //
                new OpCheckBox(BounceHop, new Vector2(20f, 500f)),
                new OpLabel(new Vector2(60f, 500), new Vector2(400f, 30f), "Bounce Hop", bigText: false)
                { alignment = FLabelAlignment.Left },
                //
                new OpCheckBox(TipHop, new Vector2(20f, 470f)),
                new OpLabel(new Vector2(60f, 470), new Vector2(400f, 30f), "Tip Hop", bigText: false)
                { alignment = FLabelAlignment.Left },
                //
                new OpCheckBox(OldSlide, new Vector2(20f, 440f)),
                new OpLabel(new Vector2(60f, 440), new Vector2(400f, 30f), "Old Slide", bigText: false)
                { alignment = FLabelAlignment.Left },
                //
                new OpCheckBox(Explode, new Vector2(20f, 410f)),
                new OpLabel(new Vector2(60f, 410), new Vector2(400f, 30f), "MURDER", bigText: false)
                { alignment = FLabelAlignment.Left },
                //
                new OpCheckBox(Stun, new Vector2(20f, 380f)),
                new OpLabel(new Vector2(60f, 380), new Vector2(400f, 30f), "test", bigText: false)
                { alignment = FLabelAlignment.Left },
                //
                new OpCheckBox(ShowHops, new Vector2(20f, 350f)),
                new OpLabel(new Vector2(60f, 350), new Vector2(400f, 30f), "Show Hops", bigText: false)
                { alignment = FLabelAlignment.Left },
                //
                new OpCheckBox(Horizontal, new Vector2(20f, 320f)),
                new OpLabel(new Vector2(60f, 320), new Vector2(400f, 30f), "Horizontal", bigText: false)
                { alignment = FLabelAlignment.Left },
                //
                new OpCheckBox(Vertical, new Vector2(20f, 290f)),
                new OpLabel(new Vector2(60f, 290), new Vector2(400f, 30f), "Vertical", bigText: false)
                { alignment = FLabelAlignment.Left },
                //
                new OpCheckBox(Other, new Vector2(20f, 260f)),
                new OpLabel(new Vector2(60f, 260), new Vector2(400f, 30f), "Vine/Rail/Antlers/ZeroG", bigText: false)
                { alignment = FLabelAlignment.Left }
            };

            // Remix reads the Tabs array to draw the page, so it must be set inside Initialize
            // before items are added.
            this.Tabs = new OpTab[] 
            { 
                new OpTab(this, "Options")
            };

            
            this.Tabs[0].AddItems(UIArrPlayerOptions);
        }

        /// <summary>
        /// The plugin reads these public fields directly, so they must be bound in the constructor
        /// before its first player update.
        /// </summary>
        public Configurable<bool> BounceHop;
        public Configurable<bool> TipHop;
        public Configurable<bool> OldSlide;
     
        public Configurable<bool> Explode;
        public Configurable<bool> Stun;
        public Configurable<bool> ShowHops;
        public Configurable<bool> Horizontal;
        public Configurable<bool> Vertical;
        public Configurable<bool> Other;
    }
}

/*
 * Defines the mod's Remix settings page. The constructor binds nine boolean settings, each under a
 * fixed key with a default value. Initialize later lays out one tab in which each setting gets a
 * checkbox beside a label. The checkboxes are built from the same Configurable objects as these
 * public fields, so toggling one changes the value the rest of the mod reads through them.
 */
using BepInEx.Configuration;
using BepInEx.Logging;
using Menu.Remix.MixedUI;
using static SlipperyPoles.SlipperyPoles;

namespace SlipperyPoles
{
    public class SlipperyPolesOptions : OptionInterface
    {
        private readonly ManualLogSource Logger;


        public readonly Configurable<bool> Stun;
        public readonly Configurable<bool> Explode;
        public readonly Configurable<bool> Horizontal;
        public readonly Configurable<bool> Vertical;
        public readonly Configurable<bool> Other;
        public readonly Configurable<bool> TipHop;
        public readonly Configurable<bool> BounceHop;
        public readonly Configurable<bool> ShowHops;
        public readonly Configurable<bool> OldSlide;
        public SlipperyPolesOptions(SlipperyPoles modInstance, ManualLogSource loggerSource)
        {
            Logger = loggerSource;
            // The string given to Bind is the setting's stored key and the second argument is its
            // default, so Stun and Horizontal start on and the other seven start off.
            Stun = config.Bind("Stun", true);
            Explode = config.Bind("Explode", false);
            Horizontal = config.Bind("Horizontal", true);
            Vertical = config.Bind("Vertical", false);
            Other = config.Bind("Other", false);
            TipHop = config.Bind("TipHop", false);
            BounceHop = config.Bind("BounceHop", false);
            ShowHops = config.Bind("ShowHops", false);
            OldSlide = config.Bind("OldSlide", false);

        }


        private UIelement[] UIArrPlayerOptions;
        public override void Initialize()
        {
            // Only one tab is created, so every element below goes into it through the single
            // AddItems call at the end.
            OpTab opTab = new(this, "Options");
            Tabs = new OpTab[]
            {
                opTab
            };
            // Each row uses a fixed layout: the checkbox sits at x 10 and its label at x 40 on the
            // same y, with rows 30 units apart going down. The two headers are big-text labels,
            // each followed by a 50-unit gap before the first row under it (550 to 500, 300 to
            // 250).
            UIArrPlayerOptions = new UIelement[]
            {
                new OpLabel(10f, 550f, "Grab Options", true),

                new OpLabel(40f, 500f, "On horizontal poles"),
                new OpCheckBox(Horizontal, new UnityEngine.Vector2(10, 500)),

                new OpLabel(40f, 470f, "On vertical poles"),
                new OpCheckBox(Vertical, new UnityEngine.Vector2(10, 470)),

                new OpLabel(40f, 440f, "On vines, antlers, and 0g poles" ),
                new OpCheckBox(Other, new UnityEngine.Vector2(10, 440)),

                new OpLabel(40f, 410f, "Stun"),
                new OpCheckBox(Stun, new UnityEngine.Vector2(10, 410)),

                new OpLabel(40f, 380f, "Explode"),
                new OpCheckBox(Explode, new UnityEngine.Vector2(10, 380)),

                new OpLabel(40f, 350f, "Old slide type (Drop off pole)"),
                new OpCheckBox(OldSlide, new UnityEngine.Vector2(10, 350)),

                new OpLabel(10f, 300f, "Pole Hop Options", true),

                new OpLabel(40f, 250f, "Pole Tip Hops (Tap up and hold jump)"),
                new OpCheckBox(TipHop, new UnityEngine.Vector2(10, 250)),


                new OpLabel(40f, 220f , "Bounce pole hops"),
                new OpCheckBox(BounceHop, new UnityEngine.Vector2(10, 220)),

                new OpLabel(40f, 190f, "Show pole hop info"),
                new OpCheckBox(ShowHops, new UnityEngine.Vector2(10, 190)),


            };
            opTab.AddItems(UIArrPlayerOptions);
        }
    }
}

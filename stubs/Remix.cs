// Stand-in for the game's Remix options menu: option interfaces with their Configurables, the menu
// elements as plain objects the host can read, and the registry the menu fetches them from. Nothing
// is drawn or saved.
using System.Collections.Generic;
using Menu.Remix.MixedUI;
using UnityEngine;

namespace Menu.Remix.MixedUI
{
    public class OptionInterface
    {
        public class ConfigHolder
        {
            /// <summary>
            /// The info, with its description and range, is dropped here, whereas the game's config
            /// holder keeps it with the Configurable.
            /// </summary>
            public Configurable<T> Bind<T>(string key, T defaultValue, ConfigurableInfo info)
            {
                return new Configurable<T>(key, defaultValue);
            }
        }

        public readonly ConfigHolder config = new ConfigHolder();
        public OpTab[] Tabs;

        public virtual void Initialize()
        {
        }
    }

    public class Configurable<T>
    {
        public readonly string key;

        public Configurable(string key, T defaultValue)
        {
            this.key = key;
            Value = defaultValue;
        }

        public T Value { get; set; }
    }

    public class ConfigurableInfo
    {
        public ConfigurableInfo(string description, object acceptable, string autoTab, params object[] tags)
        {
        }
    }

    public class OpTab
    {
        public readonly string name;
        public readonly List<UIelement> items = new List<UIelement>();

        public OpTab(OptionInterface owner, string name)
        {
            this.name = name;
        }

        public void AddItems(params UIelement[] elements)
        {
            items.AddRange(elements);
        }
    }

    public class UIelement
    {
    }

    public class OpLabel : UIelement
    {
        public readonly string text;
        public FLabelAlignment alignment;

        public OpLabel(Vector2 pos, Vector2 size, string text, bool bigText)
        {
            this.text = text;
        }
    }

    public class OpCheckBox : UIelement
    {
        public readonly Configurable<bool> config;

        public OpCheckBox(Configurable<bool> config, Vector2 pos)
        {
            this.config = config;
        }
    }
}

public static class MachineConnector
{
    private static readonly Dictionary<string, OptionInterface> Registered = new Dictionary<string, OptionInterface>();

    public static void SetRegisteredOI(string modID, OptionInterface oi)
    {
        Registered[modID] = oi;
    }

    public static OptionInterface GetRegisteredOI(string modID)
    {
        return Registered[modID];
    }
}

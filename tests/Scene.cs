// Loads the plug-in once for the test run as the example does, and gives each test its own room with
// a horizontal beam along tile row 2 (middle y 50) and a player standing with its feet on it.
using System;
using System.Linq;
using System.Reflection;
using Menu.Remix.MixedUI;
using SlipperyPoles;
using UnityEngine;
using Xunit;

[CollectionDefinition("Plug-in", DisableParallelization = true)]
public class PluginCollection
{
}

public class Scene
{
    public readonly Room room = new Room(new World(new RainWorldGame()), 10, 10);
    public readonly Player player;
    public readonly FContainer hud;

    static Scene()
    {
        var plugin = new SlipperyPoles.SlipperyPoles();
        typeof(SlipperyPoles.SlipperyPoles).GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
        new RainWorld().OnModsInit();
    }

    public static SlipperyPolesOptions Options => (SlipperyPolesOptions)MachineConnector.GetRegisteredOI("zentevia_slipperypoles");

    public Scene()
    {
        for (int x = 0; x < 10; x++)
            room.tiles[x, 2].horizontalBeam = true;
        player = new Player(new AbstractCreature(room), room.world);
        hud = room.world.game.cameras[0].ReturnFContainer("HUD");
        player.standing = true;
        Pose(50f, 0f);
    }

    public FLabel Counter => (FLabel)hud.children[0];
    public FLabel TimeLabel => (FLabel)hud.children[1];
    public FLabel NewBest => (FLabel)hud.children[2];
    public FSprite Bar(int i) => (FSprite)hud.children[3 + i];
    public FLabel Records => (FLabel)hud.children[13];
    public string Squares => string.Concat(Enumerable.Range(14, 10).Select(i => hud.children[i].color == Color.black ? 'B' : 'W'));

    /// <summary>
    /// Feet at the given height, the body 20 above them, both chunks moving at the given vertical speed.
    /// </summary>
    public void Pose(float feet, float speedY)
    {
        player.bodyChunks[0].pos = new Vector2(100f, feet + 20f);
        player.bodyChunks[1].pos = player.bodyChunks[1].lastPos = new Vector2(100f, feet);
        player.bodyChunks[0].vel = player.bodyChunks[1].vel = new Vector2(0f, speedY);
    }

    public void Frame(float time, bool jmp, int x = 1, int y = 0, bool spec = false, bool mp = false)
    {
        Time.time = time;
        player.input[1] = player.input[0];
        player.input[0] = new InputPackage { x = x, y = y, jmp = jmp, spec = spec, mp = mp };
        player.Update(false);
    }

    public void Hop(float time, int x = 1)
    {
        Frame(time, false, x);
        Frame(time, true, x);
    }

    public void Land(float time)
    {
        player.bodyMode = Player.BodyModeIndex.Stand;
        Frame(time, false);
        player.bodyMode = Player.BodyModeIndex.Default;
    }

    /// <summary>
    /// Runs with the options set as given and puts them back afterwards.
    /// </summary>
    public static void With(Action act, params (Configurable<bool> option, bool value)[] settings)
    {
        bool[] saved = settings.Select(s => s.option.Value).ToArray();
        foreach (var setting in settings)
            setting.option.Value = setting.value;
        try
        {
            act();
        }
        finally
        {
            for (int i = 0; i < settings.Length; i++)
                settings[i].option.Value = saved[i];
        }
    }
}

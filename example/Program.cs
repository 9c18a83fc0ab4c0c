// Plays the host's part: loads the plug-in as the loader and the engine do, opens its options page,
// then runs a player through three pole hops and a landing and prints what the HUD shows.
using System;
using System.Reflection;
using Menu.Remix.MixedUI;
using UnityEngine;

var plugin = new SlipperyPoles.SlipperyPoles();
typeof(SlipperyPoles.SlipperyPoles).GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
new RainWorld().OnModsInit();

OptionInterface options = MachineConnector.GetRegisteredOI("zentevia_slipperypoles");
options.Initialize();
foreach (OpTab tab in options.Tabs)
{
    Console.WriteLine("Options tab \"" + tab.name + "\":");
    foreach (UIelement item in tab.items)
    {
        if (item is OpLabel label)
            Console.WriteLine("  label    " + label.text);
        else if (item is OpCheckBox box)
            Console.WriteLine("  checkbox " + box.config.key + " = " + box.config.Value);
    }
}

// A room of 10 by 10 tiles with a horizontal beam along tile row 2 (y 40 to 60, middle 50).
var room = new Room(new World(new RainWorldGame()), 10, 10);
for (int x = 0; x < 10; x++)
    room.tiles[x, 2].horizontalBeam = true;
var player = new Player(new AbstractCreature(room), room.world);
FContainer hud = room.world.game.cameras[0].ReturnFContainer("HUD");

void Frame(float time, bool jump)
{
    Time.time = time;
    player.input[1] = player.input[0];
    player.input[0] = new InputPackage { x = 1, jmp = jump };
    player.Update(false);
}

void PrintHud()
{
    foreach (FNode node in hud.children)
        if (node is FLabel label)
            Console.WriteLine("  label \"" + label.text.Replace("\n", " | ") + "\" " + label.color + (label.isVisible ? " visible" : " hidden"));
    string bars = "";
    for (int i = 3; i < 13; i++)
        bars += ((FSprite)hud.children[i]).height + " ";
    Console.WriteLine("  chart bars: " + bars);
}

// Three hops 0.2 s apart, each made falling at 8 onto the beam, the feet at its middle.
player.standing = true;
for (int hop = 0; hop < 3; hop++)
{
    player.bodyChunks[0].pos = new Vector2(100f, 70f);
    player.bodyChunks[1].pos = player.bodyChunks[1].lastPos = new Vector2(100f, 50f);
    player.bodyChunks[0].vel = player.bodyChunks[1].vel = new Vector2(3f, -8f);
    Frame(1f + hop * 0.2f, false);
    Frame(1f + hop * 0.2f, true);
    Console.WriteLine("After hop " + (hop + 1) + ", vertical speed " + player.bodyChunks[0].vel.y + ":");
    PrintHud();
}

player.bodyMode = Player.BodyModeIndex.Stand;
Frame(1.75f, false);
Console.WriteLine("After landing:");
PrintHud();

using System.Linq;
using Menu.Remix.MixedUI;
using SlipperyPoles;
using UnityEngine;
using Xunit;
using static Player.AnimationIndex;

[Collection("Plug-in")]
public class PluginTests
{
    [Fact]
    public void LoadedPluginRegistersItsOptionsAndHooksThePlayer()
    {
        var scene = new Scene();
        Assert.IsType<SlipperyPolesOptions>(MachineConnector.GetRegisteredOI("zentevia_slipperypoles"));
        scene.Hop(10f);
        Assert.Equal("1", scene.Counter.text);
        scene.Land(10f);
    }
}

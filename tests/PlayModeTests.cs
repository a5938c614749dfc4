using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class PlayModeTests
{
    readonly ITestOutputHelper o;
    public PlayModeTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Probe()
    {
        Ship ship = TestGame.NewGame();
        foreach (float lp in new[] { 0.005f, 0.05f, 0.2f, 0.99f })
        {
            GameCamera.Main.LerpPar = lp;
            Game.Run("press w");
            for (int k = 0; k < 8; k++) { Game.Run("waits 0.5"); o.WriteLine(lp + " moving ship " + ship.transform.position + " cam " + GameCamera.Main.transform.position); }
            Game.Run("release w");
            Game.Run("action Look 1 0"); Game.Run("waits 0.5"); Game.Run("action Look clear");
            for (int k = 0; k < 6; k++) { Game.Run("waits 1"); o.WriteLine(lp + " after ship " + ship.transform.position + " cam " + GameCamera.Main.transform.position); }
        }
    }
}

using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CombatTests
{
    readonly ITestOutputHelper o;
    public CombatTests(ITestOutputHelper o) { this.o = o; }

    [Theory]
    [InlineData("PulseLaser")]
    [InlineData("Autocannon")]
    [InlineData("GravityLance")]
    [InlineData("ShrapnelGun")]
    [InlineData("ClusterLauncher")]
    [InlineData("Disruptor")]
    public void Explore3(string id)
    {
        Ship player = TestGame.NewGame();
        Ship trader = Core.Main.Entities.Values.OfType<Ship>().First(s => s.UniqueName == "TraderVega");
        Item w = ItemFactory.GenerateItemFromID(id);
        player.Cargo.AddItem(w);
        player.WeaponSlots[0].Equip(player.Cargo, w);
        Game.Seconds(0.5f);
        float Total() => trader.CurrentHealth + trader.Request(new GetHullHealthRequest()).OfType<GetHullHealthData>().Sum(d => d.CurrentShield);
        trader.transform.position = player.transform.position + player.transform.up * 12;
        trader.rigid.velocity = Vector2.zero;
        float before = Total();
        Game.Run("action Fire 1");
        for (int i = 0; i < 10; i++)
        {
            Game.Frames(3);
            o.WriteLine(i + " total " + Total() + " projs " + string.Join(",", UnityEngine.Object.FindObjectsOfType<Projectile>().Select(p => p.GetType().Name + "/" + p.type + "@" + p.transform.position)) + " tpos " + trader.transform.position);
        }
        Game.Run("action Fire clear");
        o.WriteLine(id + " before " + before + " after " + Total());
    }

    [Fact]
    public void Explore2()
    {
        Ship player = TestGame.NewGame();
        o.WriteLine("player slots " + string.Join(",", player.WeaponSlots.Select(w => w.localContainer.Items.Count > 0 ? w.localContainer.Items[0].ID : "-")));
        Ship trader = Core.Main.Entities.Values.OfType<Ship>().First(s => s.UniqueName == "TraderVega");
        var ac = trader.GetComponent<ArtificialController>();
        Game.Seconds(1);
        trader.transform.position = player.transform.position + player.transform.up * 15;
        ac.StopEverything();
        o.WriteLine("trader hp " + trader.CurrentHealth + " mode " + ac.InMode);
        Game.Run("action Fire 1");
        for (int i = 0; i < 20; i++)
        {
            Game.Frames(5);
            var sh = trader.Request(new GetHullHealthRequest()).OfType<GetHullHealthData>().Sum(d => d.CurrentShield);
            var ray = UnityEngine.Object.FindObjectOfType<Projectile>();
            o.WriteLine(i + " shield " + sh + (ray != null ? " proj " + ray.GetType().Name + " at " + ray.transform.position + " up " + ray.transform.up : "") + " trader hp " + trader.CurrentHealth + " mode " + ac.InMode + " projectiles " + UnityEngine.Object.FindObjectsOfType<Projectile>().Length + " tpos " + trader.transform.position);
        }
        Game.Run("action Fire clear");
    }

    [Fact]
    public void Explore()
    {
        Ship player = TestGame.NewGame();
        Ship trader = Core.Main.Entities.Values.OfType<Ship>().First(s => s.UniqueName == "TraderVega");
        var ac = trader.GetComponent<ArtificialController>();
        for (int i = 0; i < 120; i++)
        {
            Game.Seconds(1);
            o.WriteLine(i + " " + ac.InMode + " step " + (ac.Goal != null ? ac.Goal.ID + ":" + ac.Goal.currentStep : "-") + " pos " + trader.transform.position + " money " + ac.person.Money + " cargo " + string.Join(",", trader.Cargo.Items.Select(x => x.ID + "x" + x.Quantity)));
        }
    }
}

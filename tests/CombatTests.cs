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
        trader.rigid.velocity = Vector2.zero; trader.Velocity = Vector2.zero;
        var ac = trader.GetComponent<ArtificialController>();
        ac.StopEverything(); ac.ChangeMode(new WaitMode("30", new Context()));
        float before = Total();
        Game.Run("action Fire 1");
        for (int i = 0; i < 10; i++)
        {
            Game.Frames(3);
            o.WriteLine(i + " total " + Total() + " projs " + string.Join(",", UnityEngine.Object.FindObjectsOfType<Projectile>().Select(p => p.GetType().Name + "/" + p.type + "@" + p.transform.position)) + " tpos " + trader.transform.position + " " + ac.InMode + " crates " + UnityEngine.Object.FindObjectsOfType<ItemCrate>().Length);
        }
        Game.Run("action Fire clear");
        o.WriteLine(id + " before " + before + " after " + Total());
    }

    [Fact]
    public void Explore4()
    {
        Ship player = TestGame.NewGame();
        Ship trader = Core.Main.Entities.Values.OfType<Ship>().First(s => s.UniqueName == "TraderVega");
        Item w = ItemFactory.GenerateItemFromID("ChargeCannon");
        player.Cargo.AddItem(w);
        player.WeaponSlots[0].Equip(player.Cargo, w);
        Game.Seconds(0.5f);
        float Total() => trader.CurrentHealth + trader.Request(new GetHullHealthRequest()).OfType<GetHullHealthData>().Sum(d => d.CurrentShield);
        trader.transform.position = player.transform.position + player.transform.up * 12;
        trader.rigid.velocity = Vector2.zero; trader.Velocity = Vector2.zero;
        var ac = trader.GetComponent<ArtificialController>();
        ac.StopEverything(); ac.ChangeMode(new WaitMode("30", new Context()));
        float before = Total();
        Game.Run("action Fire 1");
        for (int i = 0; i < 10; i++)
        {
            Game.Frames(5);
            o.WriteLine(i + " total " + Total() + " projs " + string.Join(",", UnityEngine.Object.FindObjectsOfType<Projectile>().Select(p => p.GetType().Name + "/" + p.type + "@" + p.transform.position + " ch " + p.Charged + " dmg " + p.Damage)) + " tpos " + trader.transform.position + " " + ac.InMode);
        }
        Game.Run("action Fire clear");
        for (int i = 0; i < 10; i++)
        {
            Game.Frames(3);
            o.WriteLine(i + " total " + Total() + " projs " + string.Join(",", UnityEngine.Object.FindObjectsOfType<Projectile>().Select(p => p.GetType().Name + "/" + p.type + "@" + p.transform.position + " ch " + p.Charged + " dmg " + p.Damage)) + " tpos " + trader.transform.position + " " + ac.InMode);
        }
        o.WriteLine(" before " + before + " after " + Total());
    }

    [Fact]
    public void Explore5()
    {
        Ship player = TestGame.NewGame();
        MobBase nest = UnityEngine.Object.FindObjectOfType<MobBase>();
        player.transform.position = nest.transform.position + new Vector3(0, -50, 0);
        float hp0 = player.CurrentHealth;
        for (int i = 0; i < 20; i++)
        {
            Game.Seconds(1);
            float sh = player.Request(new GetHullHealthRequest()).OfType<GetHullHealthData>().Sum(d => d.CurrentShield);
            o.WriteLine(i + " children " + nest.children.Count + " projs " + UnityEngine.Object.FindObjectsOfType<Projectile>().Count(p => p.Attacker == nest) + " player hp " + player.CurrentHealth + " sh " + sh + " bars " + BossHealthBarController.Main.MobBaseHealthBars.Count + " ppos " + player.transform.position + " nest hp " + nest.CurrentHealth);
        }
        o.WriteLine(Game.Show());
        // interact
        player.transform.position = nest.transform.position + new Vector3(0, -12, 0);
        player.Velocity = Vector2.zero;
        var sw = new System.IO.StringWriter(); var old = Console.Out; Console.SetOut(sw);
        Game.Run("key e");
        Game.Frames(2);
        Console.SetOut(old);
        o.WriteLine("interact out: " + sw);
        nest.Request(new DamageRequest(10000, player));
        Game.Frames(3);
        o.WriteLine(Game.Show());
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
            o.WriteLine(i + " shield " + sh + (ray != null ? " proj " + ray.GetType().Name + " at " + ray.transform.position + " up " + ray.transform.up : "") + " trader hp " + trader.CurrentHealth + " mode " + ac.InMode + " projectiles " + UnityEngine.Object.FindObjectsOfType<Projectile>().Length + " tpos " + trader.transform.position + " " + ac.InMode + " crates " + UnityEngine.Object.FindObjectsOfType<ItemCrate>().Length);
        }
        Game.Run("action Fire clear");
    }

    [Fact]
    public void Explore()
    {
        Ship player = TestGame.NewGame();
        Ship trader = Core.Main.Entities.Values.OfType<Ship>().First(s => s.UniqueName == "TraderVega");
        var ac = trader.GetComponent<ArtificialController>();
        trader.CurrentHealth = 100;
        for (int i = 0; i < 120; i++)
        {
            Game.Seconds(1);
            o.WriteLine(i + " " + ac.InMode + " step " + (ac.Goal != null ? ac.Goal.ID + ":" + ac.Goal.currentStep : "-") + " pos " + trader.transform.position + " money " + ac.person.Money + " cargo " + string.Join(",", trader.Cargo.Items.Select(x => x.ID + "x" + x.Quantity)) + " slots " + string.Join(",", trader.EquipmentSlots.Select(w => w.localContainer.Items.Count > 0 ? w.localContainer.Items[0].ID : "-")) + " onbase " + (trader.OnBase != null ? trader.OnBase.UniqueName : "-") + " hp " + trader.CurrentHealth + " upg " + ac.UpgradeTimer);
        }
    }
}

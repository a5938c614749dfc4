using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StationTests
{
    readonly ITestOutputHelper o;
    public StationTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Probe2()
    {
        Ship ship = TestGame.NewGame();
        SpaceBase sb = Core.Main.Base["HavenStation"];
        for (int d = 0; d < 6; d++)
        {
            sb.Refresh();
            Game.Frames(2);
            o.WriteLine("day " + d + " project " + (sb.CurrentProject == null ? "-" : sb.CurrentProject.Name + " " + sb.CurrentProject.CurrentMoney + "/" + sb.CurrentProject.MoneyNeeded + " t" + sb.CurrentProject.CurrentTime + " site " + sb.CurrentProject.Prefab?.transform.position) + " researching " + sb.Researching.Count + " progress " + TechProgress.Main.Progress + " plasma " + TechProgress.Main.TechMap["Plasma"].ResearchDone + " modules " + sb.Modules.Count + " bases " + string.Join(",", Core.Main.Base.Keys));
        }
        HullShopFunctionality h = sb.GetComponentInChildren<HullShopFunctionality>();
        foreach (Ship c in h.Children) o.WriteLine("child " + c.UniqueName + " at " + c.transform.position);
        foreach (SpaceBase b in Core.Main.Base.Values) o.WriteLine(b.UniqueName + " " + b.Name + " modules " + string.Join(",", b.Modules.Select(m => m.ID + m.transform.position)));
    }

    [Fact]
    public void Probe()
    {
        Ship ship = TestGame.NewGame();
        SpaceBase sb = Core.Main.Base["HavenStation"];
        foreach (SpaceBaseModule m in sb.Modules)
            o.WriteLine(m.name + " " + m.ID + " " + m.Type + " at " + m.transform.position + " func " + string.Join(",", m.GetComponents<SpaceBaseModuleFunctionality>().Select(f => f.GetType().Name)));
        foreach (Collider2D c in UnityEngine.Object.FindObjectsOfType<Collider2D>())
            o.WriteLine(c.name + " layer " + c.gameObject.layer + " at " + c.transform.position + " r " + (c as CircleCollider2D)?.radius);
        o.WriteLine("money " + PlayerController.Main.person.Money + " cargo " + string.Join(",", ship.Cargo.Items.Select(i => i.Name + "x" + i.Quantity)));
        foreach (EquipmentSlot s in ship.EquipmentSlots) o.WriteLine("slot " + s.Type + " " + string.Join(",", s.localContainer.Items.Select(i => i.Name)));
        HullShopFunctionality h = sb.GetComponentInChildren<HullShopFunctionality>();
        o.WriteLine("hulls " + string.Join(",", h.Hulls.Select(x => x.Name + " " + x.Price)) + " children " + h.Children.Count + " templates " + h.Templates.Count);
        EquipmentShopFunctionality e = sb.GetComponentInChildren<EquipmentShopFunctionality>();
        o.WriteLine("equip " + string.Join(",", e.Items.Select(x => x.ItemToSell.Name + " " + x.Price)));
        ResourceShopFunctionality r = sb.GetComponentInChildren<ResourceShopFunctionality>();
        o.WriteLine("res " + string.Join(",", r.Items.Select(x => x.ItemToSell.Name + "x" + x.ItemToSell.Quantity + " " + x.Price)));
        o.WriteLine("tech pool " + TechProgress.Main.CurrentPool.Count + " progress " + TechProgress.Main.Progress);
    }
}

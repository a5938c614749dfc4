/*
 * Tests space stations through the running game: generation from templates, the daily Refresh
 * cycle of projects, research and modifiers, the workshop, market, repair and hull shops, the tab
 * inventory, dropped crates, technology research and nearest-base lookup. Most tests start with
 * TestGame.NewGame and reach the station registered as "HavenStation" through the helpers below.
 * They then drive the UI with text commands to Game.Run (clicks, keys, hovers, drags, sliders) and
 * check the model objects behind the menus. Interact must run before any shop command, since it is
 * what opens a module's menu. Several tests record Runtime.Exceptions.Count first, so errors
 * raised inside UI handlers make the test fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Stations: generation, construction and research, shops and repair, harbour, inventory, crates, technologies.</summary>
public class StationTests
{
    /// <summary>
    /// Looked up on each access, so it always reflects the current Core.Main.Base dictionary.
    /// </summary>
    static SpaceBase Haven { get { return Core.Main.Base["HavenStation"]; } }

    static Person Player { get { return PlayerController.Main.person; } }

    /// <summary>
    /// Returns the first component of type T found under Haven, so each shop test works with
    /// whichever module of that kind GetComponentInChildren finds first.
    /// </summary>
    static T Module<T>() where T : Component { return Haven.GetComponentInChildren<T>(); }

    /// <summary>Puts the ship 7 units outside the module, nose at it, and presses Interact.</summary>
    static void Interact(Ship ship, Component module)
    {
        // The direction runs from the station's centre out through the module, so the ship is
        // placed beyond the module on that line rather than inside the station.
        Vector3 dir = (module.transform.position - Haven.transform.position).normalized;
        ship.transform.position = module.transform.position + dir * 7;
        // Taking the ship's nose as local +y, Atan2(dir.x, -dir.y) turns it back along -dir toward
        // the module. For example, a module straight above the centre gives dir = (0,1) and
        // Atan2(0,-1) = 180 degrees, so the ship faces down.
        ship.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.x, -dir.y) * Mathf.Rad2Deg);
        // Zeroing the velocity keeps the ship from drifting before the key press.
        ship.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Game.Run("key e");
    }

    /// <summary>Runs a line of Lua in the pause menu's console, then resumes.</summary>
    static int Count(Container c, string id) { return c.Items.Where(i => i.ID == id).Sum(i => i.Quantity); }

    [Fact]
    public void StationFromTemplateLaysModulesOnTheGridWithTheirFunctionsAndAName()
    {
        TestGame.NewGame();
        // Spawns a second station from the SB_Haven template at (0,-80). The Single below picks it
        // out by its name prefix while excluding Haven itself.
        TestGame.Console("CreateEntity(\"SB_Haven\", 0, -80, 0)");
        SpaceBase sb = Core.Main.Base.Values.Single(b => b.UniqueName.StartsWith("Haven") && b != Haven);
        // The generated name must be one of the StationNames template's values.
        Assert.Contains(sb.Name, DatabaseCollection.Main.stBase.Templates.Single(s => s.ID == "StationNames").Values);
        // Modules keep the template's order, and the first one, Command, sits at the station's
        // origin.
        Assert.Equal(new[] { "Command", "Market", "Workshop", "Harbour", "Lab", "Farm", "Smelter" }, sb.Modules.Select(m => m.ID));
        Assert.Equal(Vector3.zero, sb.Modules[0].transform.localPosition);
        var cells = new HashSet<Vector2Int>();
        foreach (SpaceBaseModule m in sb.Modules)
        {
            // Grid cells CharDistance (6) apart, jittered by at most Randomness (0.5).
            Vector2 p = m.transform.localPosition / 6f;
            // RoundToInt snaps to the nearest cell. For example, local position (6.3, -11.8) gives
            // p = (1.05, -1.97), cell (1,-2) and an offset of about 0.36 units, inside the 0.51
            // bound, where the extra 0.01 absorbs float rounding.
            Vector2Int cell = Vector2Int.RoundToInt(p);
            Assert.True((p - cell).magnitude * 6 <= 0.51f, m.ID + " off the grid at " + m.transform.localPosition);
            // HashSet.Add returns false for a repeated cell, so two modules snapped to the same
            // cell fail here.
            Assert.True(cells.Add(cell), m.ID + " shares a cell");
            Assert.NotEmpty(m.ConnectedModules);
        }
        Assert.IsType<CommandModuleFunctionality>(sb.Modules[0].GetComponent<SpaceBaseModuleFunctionality>());
        Assert.IsType<ResourceShopFunctionality>(sb.Modules[1].GetComponent<SpaceBaseModuleFunctionality>());
        Assert.IsType<EquipmentShopFunctionality>(sb.Modules[2].GetComponent<SpaceBaseModuleFunctionality>());
        Assert.IsType<HullShopFunctionality>(sb.Modules[3].GetComponent<SpaceBaseModuleFunctionality>());
        // Index 4 is the Lab, which must carry no functionality component.
        Assert.Null(sb.Modules[4].GetComponent<SpaceBaseModuleFunctionality>());
        // The workshop must have stock as soon as the station is created.
        Assert.NotEmpty(sb.Modules[2].GetComponent<EquipmentShopFunctionality>().Items);
    }

    [Fact]
    public void DailyRefreshFundsAndCompletesProjectsPushesResearchAndExpiresModifiers()
    {
        TestGame.NewGame();
        SpaceBase sb = Haven;
        SpaceBaseSpot spot = Object.FindObjectOfType<SpaceBaseSpot>();
        Technology plasma = TechProgress.Main.TechMap["Plasma"];
        Modifier mod = ModifierConstructor.Construct("resource#Food:prod:3_1");
        sb.modifiers.Add(mod);
        Assert.Equal(5, sb.GetModulesForProduction("Food")); // the farm, the baseline and the modifier's 3

        // The daily refresh: a new station on the free spot (Templates[1]).
        sb.Refresh();
        // The first Refresh starts the outpost project, marks the spot taken and puts the
        // construction site on it.
        Assert.Equal("Outpost construction", sb.CurrentProject.Name);
        Assert.True(spot.Taken);
        Assert.Equal(spot.transform.position, sb.CurrentProject.Site.transform.position);
        Assert.Equal(new[] { plasma }, sb.Researching);
        // Research goes to Plasma at 2 per module, so Haven's 7 modules add 14.
        Assert.Equal(2f * sb.Modules.Count, plasma.ResearchDone);
        Assert.Equal(15f, TechProgress.Main.Progress);
        // The modifier survives the first Refresh and is removed by the second one below.
        Assert.Contains(mod, sb.modifiers);

        sb.Refresh();
        Assert.DoesNotContain(mod, sb.modifiers);
        // The site is captured before construction ends so that its destruction can be checked
        // afterwards.
        GameObject site = sb.CurrentProject.Site;
        // Capped at 8 more days, so a project that never finishes fails the assertion instead of
        // looping forever.
        for (int day = 0; day < 8 && sb.CurrentProject != null; day++) sb.Refresh();
        Assert.Null(sb.CurrentProject);
        // Unity's Destroy takes effect at the end of the frame, so one frame passes first. A
        // destroyed object then compares equal to null through Unity's overloaded ==.
        Game.Frames(1);
        Assert.True(site == null);
        // OutpostStation is the map's own outpost, excluded so that only the newly built one
        // matches.
        SpaceBase outpost = Core.Main.Base.Values.Single(b => b.ID == "Outpost" && b.UniqueName != "OutpostStation");
        Assert.Equal(spot.transform.position, outpost.transform.position);
        Assert.Equal(3, outpost.Modules.Count);

        // With the spot taken, the next project is a module (Templates[0]) beside the others.
        for (int day = 0; day < 10 && sb.Modules.Count == 7; day++) sb.Refresh();
        Assert.Equal(8, sb.Modules.Count);
        // The new module is appended at index 7 and must be linked to at least one existing
        // module.
        SpaceBaseModule farm = sb.Modules[7];
        Assert.Equal("Farm", farm.ID);
        Assert.NotEmpty(farm.ConnectedModules);
    }

    [Fact]
    public void EquipmentShopSellsItsStockAndBuysBackWithTheStationsShare()
    {
        Ship ship = TestGame.NewGame();
        EquipmentShopFunctionality workshop = Module<EquipmentShopFunctionality>();
        Interact(ship, workshop);
        BasicShop shop = InterfaceCore.Main.EquipShop;
        Assert.Same(shop, JoystickControlledMenu.OpenMenu);
        // There must be one buy row for each item in the workshop's container.
        Assert.Equal(workshop.ItemContainer.Items.Count, shop.ToBuy.representations.Count);

        Player.Money = 10000;
        ShopItem offer = shop.ToBuy.CurrentList.Last();
        float revenue = Haven.Revenue;
        Game.Run("click EquipBuyItem");
        Game.Run("click ShopBuy");
        Assert.Equal(10000 - offer.Price, Player.Money);
        Assert.Contains(offer.ItemToSell, ship.Cargo.Items);
        Assert.DoesNotContain(offer.ItemToSell, workshop.ItemContainer.Items);
        // The station's revenue rises by 10% of the price; for example, a price of 500 adds 50.
        Assert.Equal(revenue + 0.1f * offer.Price, Haven.Revenue, 0.01);

        // The ship's cargo, bought back at the worn price x0.95.
        ShopItem back = shop.ToSell.CurrentList.Last();
        Assert.Same(offer.ItemToSell, back.ItemToSell);
        // The sell row's price is FormPrice with the worn flag, truncated to int like the row's
        // Price.
        Assert.Equal((int)workshop.FormPrice(offer.ItemToSell, true), back.Price);
        Game.Run("click EquipSellItem");
        Game.Run("click ShopSell");
        Assert.Equal(10000 - offer.Price + back.Price, Player.Money);
        Assert.Contains(offer.ItemToSell, workshop.ItemContainer.Items);
        Assert.DoesNotContain(offer.ItemToSell, ship.Cargo.Items);

        // Too little money: BuySell does nothing.
        Player.Money = 1;
        Game.Run("click EquipBuyItem");
        Game.Run("click ShopBuy");
        // The purchase is refused, so the money stays at 1.
        Assert.Equal(1, Player.Money);
        Game.Run("click ShopClose");
        // ShopClose must leave no menu open.
        Assert.Null(JoystickControlledMenu.OpenMenu);
    }

    [Fact]
    public void SwitchingShopStripsAfterTheRememberedLastRowWasTradedSelectsTheNewLastRow()
    {
        Ship ship = TestGame.NewGame();
        Interact(ship, Module<EquipmentShopFunctionality>());
        BasicShop shop = InterfaceCore.Main.EquipShop;
        Player.Money = 100000;
        Game.Run("click EquipBuyItem#0");
        Game.Run("click ShopBuy");
        // The exception count is taken before the drags and compared at the end, so errors raised
        // while switching strips fail the test.
        int errors = Runtime.Exceptions.Count;

        // A strip remembers its last row; that row is dragged to the other side; the switch back selects the new last row.
        void TradeLastRowAndSwitchBack(ShoppingView strip, string row, string otherRow, string toView, int step, bool buyChosen)
        {
            int count = strip.CurrentList.Count;
            // Selects the strip's last row and then the other strip's first row, so the strip
            // remembers index count-1 while the other side is active.
            Game.Run("click " + row + "#" + (count - 1));
            Game.Run("click " + otherRow + "#0");
            Game.Run("hover " + toView);
            // Dragging the remembered row onto the hovered opposite view trades it and shrinks the
            // strip by one, which leaves the remembered index past its end.
            Game.Run("drag " + row + "#" + (count - 1) + " 0 0");
            // A step of -1 or 1 switches back to the strip, which must now select the new last
            // row. For example, a strip of 5 rows remembers 4, drops to 4 rows, and must select
            // index 3.
            Game.Run("action NavigateMenu " + step + " 0");
            Game.Run("action NavigateMenu clear");
            Assert.Equal(count - 1, strip.CurrentList.Count);
            Assert.Equal(buyChosen, shop.IsBuyChosen);
            Assert.Equal(count - 2, strip.ChosenIndex);
        }
        // The sell strip's row goes to the shop and left moves back; the buy strip's goes to the ship and right moves back.
        TradeLastRowAndSwitchBack(shop.ToSell, "EquipSellItem", "EquipBuyItem", "ShopView", -1, false);
        TradeLastRowAndSwitchBack(shop.ToBuy, "EquipBuyItem", "EquipSellItem", "ShipView", 1, true);
        Assert.Equal(errors, Runtime.Exceptions.Count);
    }

    [Fact]
    public void MarketPricesFollowSupplyAndDemandAndTradeByTenOrAChosenQuantity()
    {
        Ship ship = TestGame.NewGame();
        ResourceShopFunctionality market = Module<ResourceShopFunctionality>();
        Interact(ship, market);
        BasicShop shop = InterfaceCore.Main.ResourceShop;
        Assert.Same(shop, JoystickControlledMenu.OpenMenu);

        // Food: 7 consumers (every module), 2 producers (the farm and the baseline).
        ShopItem food = shop.ToBuy.CurrentList.Single(s => s.ItemToSell.ID == "Food");
        // Truncated to int: with inflation at 1, the price is (int)(10 × 1.6487) = 16.
        Assert.Equal((int)(10 * Mathf.Exp(0.5f) * Economics.Main.Inflation), food.Price);
        ShopItem metals = shop.ToBuy.CurrentList.Single(s => s.ItemToSell.ID == "Metals");
        Assert.Equal((int)(metals.ItemToSell.BasePrice * Mathf.Exp(0.1f) * Economics.Main.Inflation), metals.Price); // 3 consumers, 2 producers
        // The sell price has no inflation factor: (int)(16.487 × 0.95) = (int)15.66 = 15.
        Assert.Equal((int)(10 * Mathf.Exp(0.5f) * 0.95f), shop.ToSell.CurrentList.Single(s => s.ItemToSell.ID == "Food").Price);

        int stock = food.ItemToSell.Quantity, money = Player.Money;
        Game.Run("click ResourceBuyItem#" + shop.ToBuy.CurrentList.IndexOf(food));
        Game.Run("click ResourceBuy10");
        // Reaching 11 after buying 10 means the cargo already held 1 Food.
        Assert.Equal(11, Count(ship.Cargo, "Food"));
        Assert.Equal(stock - 10, Count(market.ItemContainer, "Food"));
        // ResourceBuy10 buys exactly 10 units at the row's unit price.
        Assert.Equal(money - 10 * food.Price, Player.Money);

        // A chosen quantity through the QuantitySelector.
        ShopItem cargo = shop.ToSell.CurrentList.Single(s => s.ItemToSell.ID == "Food");
        Game.Run("click ResourceSellItem#" + shop.ToSell.CurrentList.IndexOf(cargo));
        Game.Run("click ResourceSell");
        Assert.Equal("Sell", QuantitySelector.Main.ActionLabel.text);
        // The slider's maximum is the 11 Food in cargo, so the player cannot sell more than they
        // hold.
        Assert.Equal(11f, QuantitySelector.Main.slider.maxValue);
        Game.Run("slider QuantitySlider 4");
        Assert.Equal("4/11", QuantitySelector.Main.Counter.text);
        Game.Run("click QuantityOk");
        // Selling 4 of the 11 leaves 7, and the money rises by 4 times the row's sell price.
        Assert.Equal(7, Count(ship.Cargo, "Food"));
        Assert.Equal(money - 10 * food.Price + 4 * cargo.Price, Player.Money);
    }

    [Fact]
    public void RepairModeRestoresEquipmentPartlyWhenMoneyIsShort()
    {
        Ship ship = TestGame.NewGame();
        Interact(ship, Module<EquipmentShopFunctionality>());
        Game.Run("click ShopRepair");
        RepairShop repair = Object.FindObjectOfType<RepairShop>();
        Assert.Same(repair, JoystickControlledMenu.OpenMenu);
        Assert.Equal(ship.EquipmentSlots.Count + 1, repair.ToSell.CurrentList.Count); // fitted items and the cargo's gun

        // The laser fitted in slot 1 is worn to half its durability, so repairing it has a cost.
        Equipment laser = (Equipment)ship.EquipmentSlots[1].localContainer.Items[0];
        laser.Durability = laser.MaxDurability / 2;
        // The player leaves repair mode and enters it again, so the row is read after the
        // durability change.
        Game.Run("click RepairToShop");
        Game.Run("click ShopRepair");
        RepairItem item = repair.ToSell.CurrentList.Single(r => r.ItemToSell == laser);
        // A price over 10 makes the integer half a nonzero amount below the full price.
        Assert.True(item.Price > 10);
        Game.Run("click RepairItem#" + repair.ToSell.CurrentList.IndexOf(item));

        // Half the price restores half the wear and spends all the money.
        Player.Money = item.Price / 2;
        float missing = laser.MaxDurability - laser.Durability;
        Game.Run("click RepairButton");
        Assert.Equal(0, Player.Money);
        // Integer halving: with a price of 25 and 50 durability missing, 12 money restores 50 × 12
        // / 25 = 24.
        Assert.Equal(laser.MaxDurability - missing + missing * (item.Price / 2) / item.Price, laser.Durability, 0.01);

        Player.Money = 5000;
        // The row is looked up again so that its Price reflects only the wear that remains.
        item = repair.ToSell.CurrentList.Single(r => r.ItemToSell == laser);
        Game.Run("click RepairItem#" + repair.ToSell.CurrentList.IndexOf(item));
        Game.Run("click RepairButton");
        Assert.Equal(laser.MaxDurability, laser.Durability);
        Assert.Equal(5000 - item.Price, Player.Money);
    }

    [Fact]
    public void RepairModeOfAShipWithNoEquipmentShowsAnEmptyList()
    {
        Ship ship = TestGame.NewGame();
        Game.Run("key tab");
        InventoryEquipmentWindow win = Object.FindObjectOfType<InventoryEquipmentWindow>();
        // Empties every equipment slot through the tab menu, which moves the fitted items into
        // cargo.
        for (int k = 0; k < ship.EquipmentSlots.Count; k++)
        {
            Game.Run("click EquipmentSlot#" + k);
            Game.Run("click UnequipButton");
        }
        // Drops equipment from cargo one piece per pass, for at most 10 passes. FindIndex reads
        // the shrinking list again on each pass.
        for (int k = 0; k < 10 && ship.Cargo.Items.Any(i => i is Equipment); k++)
        {
            Game.Run("click InventoryItem#" + win.ItemList.CurrentList.FindIndex(i => i is Equipment));
            Game.Run("click DropButton");
        }
        Game.Run("key tab");
        int errors = Runtime.Exceptions.Count;
        Interact(ship, Module<EquipmentShopFunctionality>());
        Game.Run("click ShopRepair");
        RepairShop repair = Object.FindObjectOfType<RepairShop>();
        Assert.Same(repair, JoystickControlledMenu.OpenMenu);
        Assert.Empty(repair.ToSell.CurrentList);
        // With no rows, the chosen index must be -1 rather than 0.
        Assert.Equal(-1, repair.ToSell.ChosenIndex);
        Assert.Equal(errors, Runtime.Exceptions.Count);
    }

    [Fact]
    public void HarbourRepairsTheHullAndTheRepairActionServesCitizensOnly()
    {
        Ship ship = TestGame.NewGame();
        HullShopFunctionality harbour = Module<HullShopFunctionality>();
        Interact(ship, harbour);
        Assert.Same(InterfaceCore.Main.hullShop, JoystickControlledMenu.OpenMenu);

        ship.CurrentHealth = ship.MaxHealth - 100;
        int cost = Haven.GetRepairCost(ship);
        Assert.True(cost > 0);
        Game.Run("click HullRepair");
        Assert.Equal(ship.MaxHealth, ship.CurrentHealth, 0.1);
        // The assertion relies on the new game's starting money being 2000.
        Assert.Equal(2000 - cost, Player.Money);

        // Short of money: the repair buys what the money covers.
        ship.CurrentHealth = ship.MaxHealth - 100;
        // A quarter of the cost repairs a quarter of the 100 missing points, leaving MaxHealth -
        // 75. For example, a cost of 200 gives 50 money and restores 25 health.
        Player.Money = cost / 4;
        Game.Run("click HullRepair");
        Assert.Equal(0, Player.Money);
        Assert.Equal(ship.MaxHealth - 75, ship.CurrentHealth, 0.1);
        Game.Run("click HullClose");

        // The Repair action (key r) at the station: the player is no citizen.
        Player.Money = 1000;
        // Waits, with a limit of 100, for the ship to count as docked at Haven.
        Assert.True(Game.Until(() => ship.OnBase == Haven, 100));
        float health = ship.CurrentHealth;
        // Holding r for 10 changes nothing without the citizen tag. Tags is a |-separated list, so
        // appending "|citizen" adds the tag.
        Game.Run("key r 10");
        Assert.Equal(health, ship.CurrentHealth);
        Player.Tags += "|citizen";
        Game.Run("key r 10");
        Assert.True(ship.CurrentHealth > health + 10, "health " + ship.CurrentHealth);
        Assert.True(Player.Money < 1000);
    }

    [Fact]
    public void HarbourSellsHullsKeepingEquipmentAndDocksShipsAroundItself()
    {
        Ship ship = TestGame.NewGame();
        HullShopFunctionality harbour = Module<HullShopFunctionality>();
        // UpdateShop rolls the stock again, with up to 50 tries to get a Corvette on offer.
        for (int i = 0; i < 50 && !harbour.Hulls.Exists(h => h.ID == "Corvette"); i++) harbour.UpdateShop();
        Interact(ship, harbour);
        HullShop shop = InterfaceCore.Main.hullShop;
        Assert.Equal(harbour.Hulls.Count, shop.List.representations.Count);

        HullToSell corvette = harbour.Hulls.First(h => h.ID == "Corvette");
        Game.Run("click HullItem#" + shop.List.CurrentList.IndexOf(corvette));
        Assert.Equal("Corvette", shop.Name.text);

        // Too little money: nothing happens.
        Game.Run("click HullBuy");
        Assert.Equal("Scout", ship.HullBase.ID);
        Player.Money = 20000;
        // The fitted items are captured so the test can check that they move, in the same order,
        // into the new hull's slots.
        List<Item> fitted = ship.EquipmentSlots.SelectMany(s => s.localContainer.Items).ToList();
        Game.Run("click HullBuy");
        Assert.Equal("Corvette", ship.HullBase.ID);
        Assert.Equal(20000 - corvette.Price, Player.Money);
        Assert.DoesNotContain(corvette, harbour.Hulls);
        // The slot types are compared after sorting, so their order does not matter.
        Assert.Equal(corvette.Slots.OrderBy(t => t), ship.EquipmentSlots.Select(s => s.Type).OrderBy(t => t));
        Assert.Equal(fitted, ship.EquipmentSlots.SelectMany(s => s.localContainer.Items));
        Game.Run("click HullClose");

        // Docked ships come around the harbour, not around the world's origin.
        Haven.Refresh();
        Ship docked = Assert.Single(harbour.Children);
        // The docked ship must be exactly 14 units from the harbour itself.
        Assert.Equal(14f, Vector2.Distance(docked.transform.position, harbour.transform.position), 0.01);
        // The first tag of the docked ship's pilot must be "trader".
        Assert.Equal("trader", docked.Passengers.Passengers[0].Tags.Split('|')[0]);
    }

    [Fact]
    public void BuyingWhenTheWorkshopOrTheHarbourHasNothingLeftDoesNothing()
    {
        Ship ship = TestGame.NewGame();
        EquipmentShopFunctionality workshop = Module<EquipmentShopFunctionality>();
        Player.Money = 1000000;
        Interact(ship, workshop);
        // Buys the first row until the workshop is empty, with at most 50 purchases.
        for (int k = 0; k < 50 && workshop.ItemContainer.Items.Count > 0; k++)
        {
            Game.Run("click EquipBuyItem#0");
            Game.Run("click ShopBuy");
        }
        Assert.Empty(workshop.ItemContainer.Items);
        int money = Player.Money, errors = Runtime.Exceptions.Count;
        // ShopBuy with nothing left must neither charge money nor throw.
        Game.Run("click ShopBuy");
        Assert.Equal(money, Player.Money);
        Game.Run("click ShopClose");

        HullShopFunctionality harbour = Module<HullShopFunctionality>();
        Game.Run("wait 10");
        Interact(ship, harbour);
        // Buys the first hull until the harbour is empty, with at most 20 purchases.
        for (int k = 0; k < 20 && harbour.Hulls.Count > 0; k++)
        {
            Game.Run("click HullItem#0");
            Game.Run("click HullBuy");
        }
        Assert.Empty(harbour.Hulls);
        money = Player.Money;
        Game.Run("click HullBuy");
        Assert.Equal(money, Player.Money);
        Assert.Equal(errors, Runtime.Exceptions.Count);
    }

    [Fact]
    public void AClosedHullShopsButtonsCanNotBePressed()
    {
        Ship ship = TestGame.NewGame();
        HullShopFunctionality harbour = Module<HullShopFunctionality>();
        Player.Money = 20000;
        Interact(ship, harbour);
        Game.Run("click HullItem#0");
        Game.Run("click HullClose");
        // Once the shop is closed, its buttons cannot be clicked and Game.Run throws
        // ArgumentException, so nothing is bought.
        Assert.Throws<ArgumentException>(() => Game.Run("click HullBuy"));
        Assert.Equal(20000, Player.Money);
        Assert.Equal("Scout", ship.HullBase.ID);
    }

    [Fact]
    public void TabMenuEquipsUnequipsAndDescribesItems()
    {
        Ship ship = TestGame.NewGame();
        Game.Run("key tab");
        InventoryEquipmentWindow win = Object.FindObjectOfType<InventoryEquipmentWindow>();
        Assert.Same(InterfaceCore.Main.tabMenu, JoystickControlledMenu.OpenMenu);
        Assert.Equal(ship.Cargo.Items.Count, win.ItemList.representations.Count);

        Item gun = ship.Cargo.Items.Single(i => i.ID == "ShrapnelGun");
        Item laser = ship.EquipmentSlots[1].localContainer.Items[0];
        // The shrapnel gun sits in cargo and is listed first, so index 0 refers to it below.
        Assert.Same(gun, win.ItemList.CurrentList[0]);

        // The description compares the gun with both fitted weapons.
        Game.Run("hover InventoryItem#0");
        ItemDescription d = ItemDescription.Main;
        Assert.True(Game.OnScreen(d));
        Assert.Equal(gun.Name, d.Label.text);
        // Both comparison panels are shown, and the first describes the fitted laser.
        Assert.Equal(new[] { true, true }, d.comparisons.Select(c => c.gameObject.activeSelf));
        Assert.Equal(laser.Name, d.comparisons[0].Label.text);

        // An empty hover moves the pointer away from the item, hiding the description before the
        // clicks.
        Game.Run("hover");
        Game.Run("click InventoryItem#0");
        Game.Run("click EquipButton");
        // Equip first enters a choose-slot state, and Cancel backs out without moving the gun.
        Assert.True(win.OnChooseEquip);
        Game.Run("click InventoryCancel");
        Assert.False(win.OnChooseEquip);
        Assert.Contains(gun, ship.Cargo.Items);

        Game.Run("click InventoryItem#0");
        Game.Run("click EquipButton");
        Game.Run("click ConfirmEquip");
        // Confirming puts the gun into slot 1 and swaps the laser back into cargo.
        Assert.Same(gun, ship.EquipmentSlots[1].localContainer.Items[0]);
        Assert.Contains(laser, ship.Cargo.Items);
        Assert.DoesNotContain(gun, ship.Cargo.Items);

        Game.Run("click EquipmentSlot#1");
        Game.Run("click UnequipButton");
        Assert.Empty(ship.EquipmentSlots[1].localContainer.Items);
        Assert.Contains(gun, ship.Cargo.Items);
        Game.Run("click InventoryCancel");
        Assert.Null(JoystickControlledMenu.OpenMenu);
    }

    [Fact]
    public void DroppedItemLandsInACrateThatInteractPicksUp()
    {
        Ship ship = TestGame.NewGame();
        Game.Run("key tab");
        InventoryEquipmentWindow win = Object.FindObjectOfType<InventoryEquipmentWindow>();
        Item gun = ship.Cargo.Items.Single(i => i.ID == "ShrapnelGun");
        Assert.Same(gun, win.ItemList.CurrentList[0]);
        Game.Run("click InventoryItem#0");
        Game.Run("click DropButton");
        Game.Run("key tab");
        Assert.DoesNotContain(gun, ship.Cargo.Items);
        ItemCrate crate = Assert.Single(Core.Main.Crates);
        Assert.Same(gun, crate.Items.Items.Single());
        // The crate's action text shows the key, the item's name and its count.
        Assert.Equal("(E) " + gun.Name + " x1", crate.GetAction());

        Vector3 dir = (crate.transform.position - ship.transform.position).normalized;
        // Points the nose (local +y) toward the crate, the reverse of Interact's formula. For
        // example, dir = (1,0) gives Atan2(-1,0) = -90 degrees.
        ship.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-dir.x, dir.y) * Mathf.Rad2Deg);
        ship.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Game.Run("key e");
        // One frame passes before checking that the crate has been removed.
        Game.Frames(1);
        Assert.Contains(gun, ship.Cargo.Items);
        Assert.Empty(Core.Main.Crates);
    }

    [Fact]
    public void InvestedResearchCompletesATechnologyThatUnlocksShopStock()
    {
        TestGame.NewGame();
        EquipmentShopFunctionality workshop = Module<EquipmentShopFunctionality>();
        // Stocked rolls the workshop's stock 70 times and reports whether any roll includes a
        // PlasmaLance, which makes a missed random chance unlikely.
        bool Stocked() { return Enumerable.Range(0, 70).SelectMany(i => EquipmentShopFiller.Main.FillShop(workshop)).Any(i => i.ID == "PlasmaLance"); }
        var conditions = new List<string> { "tech:Plasma" };
        Assert.False(Core.Main.CheckGlobalConditions(conditions));
        Assert.False(Stocked());

        Player.Money = 10000;
        TestGame.Console("InvestIntoResearch(\"Plasma\", 5000)");  // exactly the research needed
        // The money falls by exactly the 5000 invested.
        Assert.Equal(5000, Player.Money);
        Assert.True(TechProgress.Main.CheckTech("Plasma"));
        // Completing the technology empties the current research pool.
        Assert.Empty(TechProgress.Main.CurrentPool);
        Assert.True(Core.Main.CheckGlobalConditions(conditions));
        Event ev = EventManager.Main.ActiveEvents.Single(e => e.Name == "Plasma weaponry researched");
        Assert.Equal(Event.EventType.Global, ev.Type);
        Assert.True(Stocked());
    }

    [Fact]
    public void StationsFromOneOrTwoModuleTemplatesAreBuiltInitializedAndGrowAModule()
    {
        TestGame.NewGame();
        SpaceBaseTemplate outpost = DatabaseCollection.Main.baseTemplates.GetSpaceBaseFromID("Outpost");
        foreach (int n in new[] { 1, 2 })
        {
            // The copy keeps the Outpost template but only its first n module templates, giving a
            // one-module station at (0,-80) and a two-module station at (0,-160).
            var template = new SpaceBaseTemplate(outpost) { BaseNameDB = outpost.BaseNameDB, CharDistance = 6, ModuleTemplates = outpost.ModuleTemplates.Take(n).ToList() };
            SpaceBase sb = EntityFactory.Main.CreateBaseFromTemplate(template, new Vector2(0, -80 * n)).GetComponent<SpaceBase>();
            Assert.Equal(n, sb.Modules.Count);
            // Even a one-module station gets the command functionality on its first module.
            Assert.IsType<CommandModuleFunctionality>(sb.Modules[0].GetComponent<SpaceBaseModuleFunctionality>());
            sb.BuildNewModule(DatabaseCollection.Main.SBmoduleTemplates.GetSpaceBaseModuleFromID("Farm"));
            Assert.Equal(n + 1, sb.Modules.Count);
            // The module added at index n must connect to the command module.
            Assert.Contains(sb.Modules[0], sb.Modules[n].ConnectedModules);
        }
    }

    [Fact]
    public void TheClosestBasesAreTheNearestOnes()
    {
        TestGame.NewGame();
        // Haven (40, 40) and the outpost (230, 130), then a near station and a far one.
        TestGame.Console("CreateEntity(\"SB_Outpost\", 40, 100, 0)");
        TestGame.Console("CreateEntity(\"SB_Outpost\", 40, 2000, 0)");
        // The near station is picked out by its y of 100.
        SpaceBase outpost = Core.Main.Base["OutpostStation"], near = Core.Main.Base.Values.Single(b => b.transform.position.y == 100);
        // Haven must be excluded, leaving the two nearest: near is 60 away and the outpost about
        // 210. Sorting by x makes the check independent of the returned order.
        Assert.Equal(new[] { near, outpost }, Core.Main.GetClosestBases(Haven, 2).OrderBy(b => b.transform.position.x));
        // From the origin, the three nearest are Haven (about 57 away), near (about 108) and the
        // outpost (about 264). The far station, about 2000 away, must be left out.
        Assert.Equal(new[] { Haven, near, outpost }, Core.Main.GetClosestBases(Vector3.zero, 3).OrderBy(b => b.transform.position.magnitude));
    }
}

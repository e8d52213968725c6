/*
 * Player-side cases: survival stats and their warning, the state panel, picking up and stacking
 * items, the inventory panel, energy and running, weapon cycling, pause, building from the ring
 * menu and the water collector. Each drives input through Island and time through Host, then
 * checks fields, widgets and slots. OpenRingAtSegmentFour is shared by the two build cases, which
 * expect selection 4 afterwards.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerJobTests : IslandTest
{
    [Fact]
    public void StatsRiseWarnOnceAndFullThirstDrainsHealthUntilDeath()
    {
        var player = S.Player;
        // After one second thirst and hunger have risen, and both bars have dropped below full.
        Run(1);
        Assert.True(player.thirst > 0 && player.hunger > 0);
        Assert.True(player.ImageThirst.fillAmount < 1 && player.sliderHunger.value < 1);
        // Thirst at 49.9 brings up the water warning within half a second.
        player.thirst = 49.9f;
        Run(0.5f);
        Assert.True(S.Notification.activeSelf);
        Assert.Equal("Find some water", S.GameManager.NotificationText.text);
        // Clearing the text and running on shows that the warning is given once.
        S.GameManager.NotificationText.text = "";
        Run(1);
        Assert.Equal("", S.GameManager.NotificationText.text);
        // Full thirst drains about 1.8 health per second, which is checked to one decimal place as
        // 98.2.
        player.thirst = 100;
        Run(1);
        Assert.Equal(98.2f, player.health, 1);
        // At 0.5 health the player dies within a second. Once the player is dead, hunger no longer
        // changes.
        player.health = 0.5f;
        Run(1);
        Assert.True(player.IsDead);
        float hunger = player.hunger;
        Run(1);
        Assert.Equal(hunger, player.hunger);
    }

    [Fact]
    public void TheStatePanelShowsHurtBeforeHungryAndComesBackAfterItsTime()
    {
        var color = S.StatesUI.GetComponent<Image>();
        // Both conditions hold, and the hurt colour (98, 25, 25) is shown. With health restored,
        // after 6.1 seconds the panel returns in the hungry colour (176, 126, 51).
        S.Player.hunger = 75;
        S.Player.health = 30;
        Host.Step();
        Assert.True(S.StatesUI.activeSelf);
        Assert.Equal((Color)new Color32(98, 25, 25, 255), color.color);
        S.Player.health = 100;
        Run(6.1f);
        Assert.True(S.StatesUI.activeSelf);
        Assert.Equal((Color)new Color32(176, 126, 51, 255), color.color);
    }

    [Fact]
    public void WalkingToARockShowsItsPromptAndEPutsItInTheInventory()
    {
        // One second of W reaches the rock and shows its prompt child. E puts it in slot 0 as
        // Rock_B with count 1 and text "1", and adds one indicator child.
        HoldFor("W", 1);
        Assert.True(S.Rock.transform.GetChild(0).gameObject.activeSelf);
        HoldFor("E", 0.1f);
        Assert.True(S.Rock == null);
        Assert.Equal(("Rock_B", 1, "1"), (S.Slots[0].GetItemIcon().name, S.Slots[0].cantItem, S.Slots[0].cantItemText.text));
        Assert.Equal(1, S.Indicators.transform.childCount);
    }

    [Fact]
    public void ItemsStackByIconElseTakeTheFirstFreeSlotAndAFullInventoryLeavesThemLying()
    {
        // The given rock and S.Rock share an icon and stack to 2 in slot 0, while the herb takes
        // slot 1.
        Give(S.Rock, 1);
        S.Inventory.PickUpItem(S.Herb);
        S.Inventory.PickUpItem(S.Rock);
        Host.Step();
        Assert.Equal(("Rock_B", 2), (S.Slots[0].GetItemIcon().name, S.Slots[0].cantItem));
        Assert.Equal("Herb_A", S.Slots[1].GetItemIcon().name);
        for (int i = 0; i < 4; i++)
        {
            // A distinct texture on each meat stops them stacking, so four more slots fill. With
            // the inventory full the bottle stays lying in the scene.
            S.Meat.GetComponent<Item>().Texture = new Texture("Extra" + i);
            Give(S.Meat, 1);
        }
        S.Inventory.PickUpItem(S.Bottle);
        Host.Step();
        Assert.True(S.Bottle != null);
        Assert.DoesNotContain(S.Slots, s => s.GetItemIcon().name == "Bottle_A");
    }

    [Fact]
    public void MeatCannotBeTakenWhileItCooks()
    {
        var meat = S.Meat.GetComponent<Meat>();
        // While cooking, held E neither shows the meat's prompt nor fills slot 0. Once cooking
        // stops, the same held E takes it.
        meat.IsCooking = true;
        PlacePlayer(9, 5);
        Island.Hold("E");
        Run(0.2f);
        Assert.False(S.Meat.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(S.Slots[0].isUsed);
        meat.IsCooking = false;
        Run(0.2f);
        Assert.True(S.Meat == null);
        Assert.Equal("Meat_B", S.Slots[0].GetItemIcon().name);
    }

    [Fact]
    public void TheInventoryLocksMovementWhileOpenAndItsSlotsFeedThePlayer()
    {
        Island.Press("I");
        Assert.True(S.InventoryPanel.activeSelf);
        // With the panel open, half a second of W leaves z at 0.
        HoldFor("W", 0.5f);
        Assert.Equal(0f, S.PlayerRoot.transform.position.z);
        S.Inventory.PickUpItem(S.Meat);
        S.Inventory.PickUpItem(S.Bottle);
        S.Player.hunger = 50;
        S.Player.thirst = 60;
        // The meat lowers hunger by 30 (50 to 20) and the bottle lowers thirst by 45 (60 to 15).
        // Using up the only meat leaves slot 0 with the Empty icon.
        S.Slots[0].UseSlotItem();
        S.Slots[1].UseSlotItem();
        Assert.Equal((20f, 15f), (S.Player.hunger, S.Player.thirst));
        Assert.False(S.Slots[0].isUsed);
        Assert.Equal("Empty", S.Slots[0].GetItemIcon().name);
        // Closing the panel hands movement back.
        Island.Press("I");
        Assert.False(S.InventoryPanel.activeSelf);
        Assert.True(S.Controller.CanMove);
    }

    [Fact]
    public void RunningDrainsEnergyAndAnEmptyBarRefusesAttacksUntilItIsFull()
    {
        Island.Hold("W");
        Island.Hold("Fire2");
        Run(1);
        // A second of running costs between 0.07 and 0.09 of energy.
        Assert.InRange(S.Player.energy, 0.91f, 0.93f);
        Assert.True(Arms.GetBool("Run"));
        // At 0.01 the bar empties within half a second. Recharging then starts on both the player
        // and the controller, and the bar turns red.
        S.Player.energy = 0.01f;
        Run(0.5f);
        Assert.True(S.Player.IsRecharginEnergy && S.Controller.IsRecharginEnergy);
        Assert.Equal((Color)new Color32(255, 0, 0, 255), S.Player.ImageEnergy.color);
        Island.Hold("Fire2", false);
        // A click while recharging only plays the Fatigue sound, and the arms stay Idle.
        Island.Press("Mouse0");
        Assert.True(S.Actions.Fatigue.isPlaying);
        Assert.Equal("Idle", Arms.CurrentState);
        // At 0.999 the bar counts as full, recharging ends and the colour turns green.
        S.Player.energy = 0.999f;
        Host.Step();
        Assert.False(S.Player.IsRecharginEnergy);
        Assert.Equal((Color)new Color32(83, 255, 0, 255), S.Player.ImageEnergy.color);
    }

    [Fact]
    public void TheLeftRightAxisCyclesWeaponsWrappingAtBothEnds()
    {
        // M steps up from weapon 1 to 3 (the spear) and then wraps to 0. N steps down from 0 and
        // wraps to 3.
        Island.Press("M");
        Island.Press("M");
        Assert.Equal(3, S.Actions.activeWeapon);
        Assert.True(S.Actions.Weapons[3].activeSelf && !S.Actions.Weapons[1].activeSelf);
        Assert.True(Arms.GetBool("Spear"));
        Island.Press("M");
        Assert.Equal(0, S.Actions.activeWeapon);
        Assert.False(Arms.GetBool("Spear"));
        Island.Press("N");
        Assert.Equal(3, S.Actions.activeWeapon);
    }

    [Fact]
    public void PauseStopsTimeAndThePlayersActions()
    {
        Island.Press("Q");
        Assert.True(S.GameManager.IsGamePaused && S.PausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Island.Press("I");
        Assert.False(S.InventoryPanel.activeSelf);
        Island.Press("Q");
        Assert.False(S.GameManager.IsGamePaused);
        Assert.Equal(1f, Time.timeScale);
    }

    void OpenRingAtSegmentFour()
    {
        Island.Press("P");
        // Vertical is held at -1 for a single frame and then cleared.
        Input.SetAxis("Vertical", -1);
        Host.Step();
        Input.SetAxis("Vertical", 0);
    }

    [Fact]
    public void TheRingMenuBuildsACampfireInFrontOfThePlayerAndSpendsItsCost()
    {
        // Three logs and two rocks are given. The first E previews a campfire, which swaps the HUD
        // and ring for the build and cancel buttons.
        Give(S.Log, 3);
        Give(S.Rock, 2);
        OpenRingAtSegmentFour();
        Assert.Equal(4, S.RingMenu.GetComponent<MenuScript>().selection);
        Island.Press("E");
        Assert.True(S.Building.IsBuilding && S.BtnCancel.activeSelf && S.BtnBuild.activeSelf);
        Assert.False(S.HudElements.activeSelf || S.RingMenu.activeSelf);
        // The second E places the campfire 4 units in front of the player and spends 2 logs and 2
        // rocks, leaving (1, 0).
        Island.Press("E");
        var campfire = Assert.Single(Named("Campfire(Clone)"));
        Vector3 front = S.PlayerRoot.transform.position + S.PlayerRoot.transform.forward * 4f;
        Assert.True(Vector3.Distance(front, campfire.transform.position) < 0.01f);
        Assert.False(S.Building.IsBuilding || S.BtnCancel.activeSelf);
        Assert.True(S.HudElements.activeSelf);
        Assert.Equal((1, 0), (S.Inventory.NumLogsAvailable(), S.Inventory.NumRocksAvailable()));
    }

    [Fact]
    public void WithoutLogsAndRocksNothingIsPreviewedAndBCancelsAPreview()
    {
        // With no logs or rocks, E starts nothing and the ring stays open.
        OpenRingAtSegmentFour();
        Island.Press("E");
        Assert.False(S.Building.IsBuilding);
        Assert.True(S.RingMenu.activeSelf && S.Building.curPrev == null);
        Give(S.Log, 2);
        Give(S.Rock, 2);
        // With 2 logs and 2 rocks a preview starts. B then cancels it, restores the HUD and spends
        // nothing.
        Island.Press("E");
        Assert.True(S.Building.IsBuilding);
        Island.Press("B");
        Assert.False(S.Building.IsBuilding || S.BtnCancel.activeSelf);
        Assert.True(S.Building.curPrev == null && S.HudElements.activeSelf);
        Assert.Equal(2, S.Inventory.NumLogsAvailable());
    }

    [Fact]
    public void LookingAtTheWaterCollectorEDrinksWhatItCollected()
    {
        // Facing (-10, 0, -10) looks at the collector, which gathers 5 to 5.5 water in 10.5
        // seconds. E drinks it, lowering thirst by 4.9 to 5 and nearly emptying the collector.
        S.PlayerRoot.transform.rotation = Quaternion.LookRotation(new Vector3(-10, 0, -10));
        Run(10.5f);
        var collector = S.WaterCollector.GetComponent<WaterCollectorController>();
        Assert.InRange(collector.WaterCollected, 5f, 5.5f);
        S.Player.thirst = 50;
        Island.Press("E");
        Assert.InRange(S.Player.thirst, 45f, 45.1f);
        Assert.True(collector.WaterCollected < 0.1f);
    }
}

/*
 * Exercises the island world through the inherited test harness: each test moves the player or
 * changes the clock, advances the host by single steps or timed runs so triggers and updates
 * react, then reads the resulting state through the shared scene references in S. The tests cover
 * sleeping, the door, scene gates and the cave, weather zones, forest placement, tree colliders,
 * swimming, the music toggle and objects that face the camera.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class WorldJobTests : IslandTest
{
    [Fact]
    public void TheShelterSleepsTheNightAwayButNotByDay()
    {
        var prompt = S.Shelter.transform.GetChild(0).GetComponent<SpriteRenderer>();
        var actions = S.SunObject.GetComponent<GameActions>();
        PlacePlayer(20, 20);
        // During the day, holding E only posts a notification, and the prompt stays gray.
        HoldFor("E", 0.1f);
        Assert.Equal("It's still early", S.GameManager.NotificationText.text);
        Assert.Equal(Color.gray, prompt.color);
        Assert.False(actions.IsSleeping);
        // One step after the clock is moved to 22 the prompt turns white, so the next press starts
        // sleep.
        S.Sun.SetTime(22);
        Host.Step();
        Assert.Equal(Color.white, prompt.color);
        Island.Press("E");
        Assert.True(actions.IsSleeping);
        // After 3.5 seconds sleep has ended and the clock reads day before 7.1, so sleeping
        // advanced the time to morning.
        Run(3.5f);
        Assert.False(actions.IsSleeping);
        Assert.True(S.Sun.isDay && S.Sun.TimeOfDay < 7.1f);
    }

    [Fact]
    public void EOpensAndClosesTheDoorOncePerPress()
    {
        PlacePlayer(20, 30);
        Host.Step();
        Assert.True(S.Door.transform.GetChild(0).gameObject.activeSelf);
        // After the hold the leaf's quaternion w is 1, which is the identity rotation; one more
        // press swings it to about 285.36 degrees of yaw.
        HoldFor("E", 0.2f);
        Assert.Equal(1f, S.DoorLeaf.transform.rotation.w, 3);
        Island.Press("E");
        Assert.Equal(285.355f, S.DoorLeaf.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void GatesLoadTheirScenesAndTheCaveMovesThePlayerStopsTheRainAndDarkens()
    {
        var light = S.SunObject.GetComponent<Light>();
        // Each gate sits at x = 40 with its own z offset, and the test only checks the scene name
        // that was requested.
        foreach (var (z, scene) in new[] { (0, "Playa"), (10, "Bosque"), (20, "Valle"), (30, "Cave") })
        {
            PlacePlayer(40, z);
            Host.Step();
            Assert.Equal(scene, SceneManager.RequestedScene);
        }
        // The cave entrance teleports the player to CaveStart and uses the night light level; the
        // exit at x = 200 restores rain without the storm, along with the day level.
        PlacePlayer(50, 0);
        Host.Step();
        Assert.Equal(S.CaveStart.transform.position, S.PlayerRoot.transform.position);
        Assert.False(S.Rain.activeSelf);
        Assert.Equal(S.Sun.NightIntensity, light.intensity);
        PlacePlayer(200, 10);
        Host.Step();
        Assert.Equal(S.CaveExit.transform.position, S.PlayerRoot.transform.position);
        Assert.True(S.Rain.activeSelf && !S.Storm.activeSelf);
        Assert.Equal(S.Sun.DayIntensity, light.intensity);
    }

    [Fact]
    public void DayTurnsToNightAndParticleZonesShowOnlyByDay()
    {
        PlacePlayer(60, 40);
        Host.Step();
        Assert.True(S.Leaves.activeSelf);
        PlacePlayer(0, 0);
        Host.Step();
        Assert.False(S.Leaves.activeSelf);
        // Starting at 17.99 and running one second crosses into night, after which the snow zone
        // at (80, 40) stays hidden.
        S.Sun.TimeOfDay = 17.99f;
        Run(1);
        Assert.False(S.Sun.isDay);
        PlacePlayer(80, 40);
        Host.Step();
        Assert.False(S.Snow.activeSelf);
    }

    [Fact]
    public void TheForestDropsOntoTheTerrainAndTreesThatMissItGo()
    {
        Run(1);
        // After one second all 9 trees have settled between -2.1 and -1.9 in height.
        var trees = Host.Objects.Where(o => o.name.StartsWith("ForestTree") && o.activeInHierarchy).ToList();
        Assert.Equal(9, trees.Count);
        var heights = trees.Select(t => t.transform.position.y).ToList();
        Assert.All(heights, y => Assert.InRange(y, -2.1f, -1.9f));
        // A copy placed at x = 3000 adds no active trees and leaves the original heights
        // unchanged.
        Object.Instantiate(S.Forest.gameObject, new Vector3(3000, 0, 0), Quaternion.identity);
        Run(1);
        Assert.Equal(heights, trees.Select(t => t.transform.position.y));
        Assert.Equal(9, Host.Objects.Count(o => o.name.StartsWith("ForestTree") && o.activeInHierarchy));
        // A copy placed at (300, 1, 340) does land, so its 9 trees raise the count to 18.
        Object.Instantiate(S.Forest.gameObject, new Vector3(300, 1, 340), Quaternion.identity);
        Run(1);
        Assert.Equal(18, Host.Objects.Count(o => o.name.StartsWith("ForestTree") && o.activeInHierarchy));
    }

    [Fact]
    public void EnteringATreeZoneTurnsItsTreeCollidersOnAndLeavingTurnsThemOff()
    {
        var treeCollider = S.TerrainTree.GetComponent<Collider>();
        PlacePlayer(-20, 18);
        Host.Step();
        Assert.True(treeCollider.enabled);
        PlacePlayer(0, 0);
        Host.Step();
        Assert.False(treeCollider.enabled);
    }

    [Fact]
    public void TheWaterSwimsThePlayerWithEffectsOnlyBelowTheSurface()
    {
        var underwater = S.PlayerRoot.GetComponent<PlayerUnderwater>();
        var blur = S.MainCamera.GetComponent<BlurOptimized>();
        // Holding W for 0.4 s from (100, 88) carries the player into the water; index 1 is the
        // second AudioSource on UnderWater.
        PlacePlayer(100, 88);
        Island.Hold("W");
        Run(0.4f);
        Assert.True(underwater.isSwimng && S.Controller.m_Swimming);
        Assert.True(S.UnderWater.GetComponents<AudioSource>()[1].isPlaying);
        Assert.True(S.Bubbles.activeSelf && blur.enabled && RenderSettings.fog);
        Assert.True(S.UnderWater.GetComponent<AudioSource>().isPlaying);
        // Pitching the camera up to -80 makes forward swimming rise, and after 16 s the player
        // rests at a height of 31.25 with the effects off.
        S.MainCamera.transform.localRotation = Quaternion.Euler(-80, 0, 0);
        Run(16);
        Assert.Equal(31.25f, S.PlayerRoot.transform.position.y, 3);
        Assert.False(S.Bubbles.activeSelf || blur.enabled || RenderSettings.fog);
        // Turning around with a level camera leaves the water; 3 s later the player stands at a
        // height of 1.
        S.PlayerRoot.transform.rotation = Quaternion.Euler(0, 180, 0);
        S.MainCamera.transform.localRotation = Quaternion.identity;
        Run(4);
        Assert.False(underwater.isSwimng || RenderSettings.fog);
        Run(3);
        Assert.Equal(1f, S.PlayerRoot.transform.position.y, 3);
    }

    [Fact]
    public void SwitchingTheToggleFiresItsOnOrOffEvent()
    {
        // No step follows the change, so the toggle's event must act immediately.
        S.Toggle.isOn = true;
        Assert.True(S.Music.activeSelf);
        S.Toggle.isOn = false;
        Assert.False(S.Music.activeSelf);
    }

    [Fact]
    public void PromptsAndTreeLookAtsFaceTheCameraAndThePropellerSpins()
    {
        PlacePlayer(0, 5);
        Run(0.1f);
        Vector3 camera = S.MainCamera.transform.position;
        foreach (var facing in new[] { S.Rock.transform.GetChild(0), Named("TreeLookAt")[0].transform })
            Assert.True(Vector3.Dot(facing.forward, (camera - facing.position).normalized) > 0.999f);
        float before = S.Propeller.transform.eulerAngles.y;
        Host.Step();
        // One step adds 30 degrees, and the modulo handles wrap-around, for example 345 becomes
        // 15.
        Assert.Equal((before + 30f) % 360f, S.Propeller.transform.eulerAngles.y, 2);
    }
}

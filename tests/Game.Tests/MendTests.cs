/*
 * Focused checks, each run through the frame loop: run input while recharging, a zombie's leap,
 * the door's R flip, the forest's tree kinds and the zombie's lock on the player's movement.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each mended slip of the first commit, run through the frame loop.</summary>
public class MendTests : IslandTest
{
    [Fact]
    public void HoldingRunWhileRechargingKeepsTheWalkAnimation()
    {
        // With recharging set at half energy, holding Fire2 with W must keep Walk on and Run off.
        S.Player.energy = 0.5f;
        S.Player.IsRecharginEnergy = true;
        Island.Hold("W");
        Island.Hold("Fire2");
        Host.Step();
        Assert.True(Arms.GetBool("Walk"));
        Assert.False(Arms.GetBool("Run"));
    }

    [Fact]
    public void AZombieLeapsFromMidRange()
    {
        Place(S.Zombie, 0, 1, 5);
        S.Zombie.GetComponent<EnemyZombieController>().Screamed = true;
        Run(0.1f);
        Assert.True(S.Zombie.GetComponent<Animator>().GetTrigger("Jump"));
        // A height above the starting y of 1 shows that the leap lifted the zombie off the ground.
        Assert.True(S.Zombie.transform.position.y > 1f);
    }

    [Fact]
    public void HoldingRFlipsTheDoorOnceToTheIdentityRotation()
    {
        PlacePlayer(20, 30);
        Island.Hold("R");
        // Two frames and then 0.2 seconds more of R must leave w at the identity value, so the
        // door flips once and not on every frame.
        Host.Step();
        Host.Step();
        Assert.Equal(Quaternion.identity.w, S.DoorLeaf.transform.rotation.w);
        Run(0.2f);
        Assert.Equal(Quaternion.identity.w, S.DoorLeaf.transform.rotation.w);
    }

    [Fact]
    public void TheForestLaysEachOfItsElements()
    {
        Run(0.1f);
        var kinds = Host.Objects.Where(o => o.name.StartsWith("ForestTree") && o.activeInHierarchy).Select(o => o.name);
        // Exactly two distinct ForestTree names must be active after the first tenth of a second.
        Assert.Equal(2, kinds.Distinct().Count());
    }

    [Fact]
    public void PlayerCannotMoveGivesControlBackAfterThreeAndAHalfSeconds()
    {
        S.Zombie.GetComponent<EnemyZombieAnimator>().PlayerCannotMove(S.Controller);
        // For 3.4 seconds W moves nothing (z stays 0). Another 0.2 seconds, past 3.5, gives
        // CanMove back.
        HoldFor("W", 3.4f);
        Assert.Equal(0f, S.PlayerRoot.transform.position.z);
        Run(0.2f);
        Assert.True(S.Controller.CanMove);
    }
}

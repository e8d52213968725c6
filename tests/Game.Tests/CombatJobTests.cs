/*
 * Combat cases on a fresh island. Each places the player or an enemy, drives clicks and key
 * presses through Island and time through Host, and then checks health, animator parameters,
 * effect objects and objects spawned or destroyed. ZombieAt and StepUntilHurt are shared helpers.
 * StepUntilHurt depends on the player's health starting at 100, which the blocking case also
 * asserts.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class CombatJobTests : IslandTest
{
    EnemyZombieController ZombieController => S.Zombie.GetComponent<EnemyZombieController>();

    Animator ZombieAnimator => S.Zombie.GetComponent<Animator>();

    /// <summary>A zombie that has screamed already, close enough to strike at once.</summary>
    void ZombieAt(float z)
    {
        Place(S.Zombie, 0, 1, z);
        ZombieController.Screamed = true;
    }

    void StepUntilHurt()
    {
        // Stops at the first frame where the player's health leaves 100. The 500-frame cap ends a
        // case where no hit ever lands, and the assert that follows then fails on 100.
        for (int i = 0; i < 500 && S.Player.health == 100; i++)
            Host.Step();
    }

    [Fact]
    public void AClickTakesEnergyAndWoundsTheEnemyInRange()
    {
        Place(S.Zombie, 0, 1, 2);
        // Press drives the click itself, so the wound and energy cost show without any Run. A hit
        // takes the zombie to 90, and the energy is checked in a narrow band.
        Island.Press("Mouse0");
        Assert.Equal(90, S.Zombie.GetComponent<EnemyZombie>().Health);
        Assert.True(S.Actions.BloodParticles.activeSelf);
        Assert.InRange(S.Player.energy, 0.87f, 0.871f);
    }

    [Fact]
    public void OnlyTheAxeTakesTreeHealthAndTurnsATerrainTreeIntoAChoppableOne()
    {
        var tree = S.Tree.GetComponent<Tree>();
        // At (-6, 4) the tree is in reach. The first click uses the starting weapon 1, the axe,
        // and leaves the tree at 20.
        PlacePlayer(-6, 4);
        Click();
        Assert.Equal(20, tree.Health);
        // Weapon 0 leaves the tree's health alone but still shows sawdust and plays the tree's
        // second AudioSource.
        S.Actions.activeWeapon = 0;
        Island.Press("Mouse0");
        Assert.Equal(20, tree.Health);
        Assert.True(S.Actions.SawdustParticles.activeSelf && tree.GetComponents<AudioSource>()[1].isPlaying);
        // Lets weapon 0's swing end before the axe is chosen again.
        Run(1);
        S.Actions.activeWeapon = 1;
        PlacePlayer(-20, 22);
        Host.Step();
        Click();
        // Chopping the terrain tree destroys it, and exactly one ChoppableTree clone appears at
        // (-20, 2, 24).
        Assert.True(S.TerrainTree == null);
        var replacement = Assert.Single(Named("ChoppableTree(Clone)"));
        Assert.Equal(new Vector3(-20, 2, 24), replacement.transform.position);
    }

    [Fact]
    public void SwingsBreakBoxesAndKillAnimals()
    {
        PlacePlayer(-9, 4);
        // Three swings break the box. At (-12, 4) the first swing leaves the rabbit at 20 health
        // and the second kills it.
        for (int i = 0; i < 3; i++)
            Click();
        Assert.True(S.Box == null);
        PlacePlayer(-12, 4);
        Click();
        Assert.Equal(20, S.Rabbit.GetComponent<Animal>().Health);
        Click();
        Assert.True(S.Rabbit.GetComponent<Animal>().IsDead && S.Rabbit.GetComponent<Animator>().GetBool("Death"));
    }

    [Fact]
    public void AFelledTreeFallsAndLeavesLogsThatCanBeTaken()
    {
        // At 10 health one swing fells the tree. Its Rigidbody stops being kinematic, so the
        // host's physics step lets it fall.
        S.Tree.GetComponent<Tree>().Health = 10;
        PlacePlayer(-6, 4);
        Click();
        Assert.False(S.Tree.GetComponent<Rigidbody>().isKinematic);
        // After 18 seconds the trunk is gone and three logs lie in its place.
        Run(18);
        Assert.True(S.Tree == null);
        Assert.Equal(3, Named("Log(Clone)").Count);
        // Walking right and forward reaches the logs, and E gathers them. All three stack in slot
        // 0 as Log_B.
        HoldFor("D", 0.2f);
        HoldFor("W", 0.2f);
        HoldFor("E", 0.1f);
        Assert.Equal(("Log_B", 3), (S.Slots[0].GetItemIcon().name, S.Slots[0].cantItem));
    }

    [Fact]
    public void AZombieScreamsThenChasesAndStrikesThePlayer()
    {
        // The zombie has not screamed yet. One frame at 4 units starts its scream sound and
        // trigger, and its NavMeshAgent is already moving.
        Place(S.Zombie, 0, 1, 4);
        Host.Step();
        Assert.True(ZombieController.Scream.isPlaying && ZombieAnimator.GetTrigger("Scream"));
        Assert.True(S.Zombie.GetComponent<NavMeshAgent>().velocity.sqrMagnitude > 0);
        StepUntilHurt();
        // A zombie strike costs 5 health (100 to 95), and the damage overlay is gone again within
        // 0.6 seconds.
        Assert.Equal(95, S.Player.health);
        Assert.True(S.Damage.activeSelf);
        Run(0.6f);
        Assert.False(S.Damage.activeSelf);
    }

    [Fact]
    public void ABlockingPlayerTakesNoDamageFromAZombiePunch()
    {
        // With Fire3 held, the zombie at 1.5 gets time to throw a punch: its first punch sound
        // plays, yet the player keeps all 100 health.
        Island.Hold("Fire3");
        ZombieAt(1.5f);
        Run(1.2f);
        Assert.True(S.Actions.IsBlocking);
        Assert.True(S.Zombie.GetComponent<EnemyZombieAttack>().punchs[0].isPlaying);
        Assert.Equal(100, S.Player.health);
    }

    [Fact]
    public void AZombieStandsStillWhileHitAndDiesAtZeroHealth()
    {
        ZombieAt(2.9f);
        Run(0.06f);
        // While ReactionHit plays for one second, a frame leaves the zombie exactly where it was.
        ZombieAnimator.Play("ReactionHit", 1f);
        Vector3 before = S.Zombie.transform.position;
        Host.Step();
        Assert.Equal(before, S.Zombie.transform.position);
        // At 0 health the next frame marks it dead, sets Death and disables its controller. After
        // 15 seconds the object is destroyed.
        S.Zombie.GetComponent<EnemyZombie>().Health = 0;
        Host.Step();
        Assert.True(S.Zombie.GetComponent<EnemyZombie>().IsDead && ZombieAnimator.GetBool("Death"));
        Assert.False(ZombieController.enabled);
        Run(15);
        Assert.True(S.Zombie == null);
    }

    [Fact]
    public void TheKillPromptNeedsTheAxeAndLowHealthAndEExecutes()
    {
        var zombie = S.Zombie.GetComponent<EnemyZombie>();
        // The controller is disabled so the zombie stays at 1.5 without attacking. The prompt
        // stays hidden at 40 health, and at 30 with weapon 0. It shows only at 30 with the axe.
        ZombieController.enabled = false;
        Place(S.Zombie, 0, 1, 1.5f);
        zombie.Health = 40;
        Host.Step();
        Assert.False(S.Kill.activeSelf);
        zombie.Health = 30;
        S.Actions.activeWeapon = 0;
        Host.Step();
        Assert.False(S.Kill.activeSelf);
        S.Actions.activeWeapon = 1;
        Host.Step();
        Assert.True(S.Kill.activeSelf);
        // E executes: the zombie dies, its Execution bool and the arms' Execution trigger are set,
        // and the prompt hides.
        Island.Press("E");
        Assert.True(zombie.IsDead && ZombieAnimator.GetBool("Execution") && Arms.GetTrigger("Execution"));
        Assert.False(S.Kill.activeSelf);
    }

    [Fact]
    public void AGeneratedMutantChasesAttacksAndFreesItsPlaceWhenKilled()
    {
        // With a cap of one, 6 seconds of the generator give exactly one Mutant clone.
        S.Generator.MaxEnemies = 1;
        Run(6);
        var mutant = Assert.Single(Named("Mutant(Clone)"));
        var animator = mutant.GetComponent<Animator>();
        Vector3 at = mutant.transform.position;
        PlacePlayer(at.x, at.z + 7);
        Run(0.1f);
        // At 7 units the mutant chases, with Movement at 6.
        Assert.Equal(6f, animator.GetFloat("Movement"));
        StepUntilHurt();
        // Its strike costs 18 (100 to 82). Afterwards Stand Up is triggered and Movement drops to
        // 1.
        Assert.Equal(82, S.Player.health);
        Assert.True(S.Damage.activeSelf && S.Player.Hurt.isPlaying);
        Assert.True(animator.GetTrigger("Stand Up"));
        Assert.Equal(1f, animator.GetFloat("Movement"));
        Vector3 struck = mutant.transform.position;
        PlacePlayer(struck.x, struck.z + 5);
        Run(3);
        // With the player moved 5 units away, the mutant moves again within 3 seconds.
        Assert.NotEqual(struck, mutant.transform.position);
        mutant.GetComponent<Mutant>().Health = 0;
        Host.Step();
        Assert.True(mutant.GetComponent<Mutant>().IsDead && animator.GetBool("Dead"));
        // Killing it brings the generator's count back to 0, which frees its place.
        Assert.Equal(0, S.Generator.CurrentEnemies);
    }

    [Fact]
    public void TheNightMonsterHurtsAPlayerInReachByItselfAndSwingsHurtIt()
    {
        var animations = S.NightMonster.GetComponent<NightMonsterAnimations>();
        PlacePlayer(-30, 70);
        animations.Moving();
        Assert.True(S.NightMonster.GetComponent<Animator>().GetBool("Moving"));
        // At (-30, 70) the monster reaches its Attack state within 3.1 seconds but does no harm.
        // This shows that its hits depend on reach.
        Run(3.1f);
        Assert.Equal("Attack", S.NightMonster.GetComponent<Animator>().CurrentState);
        Assert.Equal(100, S.Player.health);
        PlacePlayer(-30, 62);
        Run(4.5f);
        // At z 62, 4.5 seconds of its attacks cost 18 health.
        Assert.Equal(82, S.Player.health);
        Assert.True(S.Damage.activeSelf);
        // Yaw 180 faces the player along negative z, and one swing takes the monster to 90.
        PlacePlayer(-30, 62, 180);
        Click();
        Assert.Equal(90, S.NightMonster.GetComponent<NightMonster>().Health);
    }

    [Fact]
    public void TheLizardManHitsAPlayerItTouchesOnlyDuringAnAttackClip()
    {
        PlacePlayer(30, -28.5f);
        // Touching the lizard man outside an attack clip costs nothing.
        Host.Step();
        Assert.Equal(100, S.Player.health);
        PlacePlayer(0, 0);
        // After 1.5 seconds away, touching the lizard man costs 10, and the overlay clears within
        // 0.6 seconds.
        Run(1.5f);
        PlacePlayer(30, -28.5f);
        Host.Step();
        Assert.Equal(90, S.Player.health);
        Assert.True(S.Damage.activeSelf);
        Run(0.6f);
        Assert.False(S.Damage.activeSelf);
    }
}

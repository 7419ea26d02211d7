/*
 * Drives a fresh Level1 through Play.Level1 and Engine.Step to check how the soldier, the enemy
 * car and its gunner, the spawner, the explosion effects and the score respond to the hero and to
 * hits. Hits are delivered by SendMessage to OnTriggerEnter or OnCollisionEnter, using the level's
 * Foot and Fist colliders or the shared Missile collision. Nothing moves between steps, so
 * positions set by a test take effect on the next Engine.Step. ScoreManager.score is read before
 * each scoring action and compared as a difference, so the assertions hold whatever value it
 * started with.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// One collision shared by several tests that carries only the BulletH tag; in the tests below
    /// each hit takes 120 from the soldier, from 170 to 50, and knocks a car out at once.
    /// </summary>
    static readonly Collision Missile = new Collision(new GameObject("missile") { tag = "BulletH" });

    [Fact]
    public void SoldierRunsAtTheHeroPunchesNearHimAndKicksTheCar()
    {
        // After fifty frames the soldier must be in its Run animation, closer than z 34, and
        // moving on a NavMeshAgent set to speed 8.
        EnemyScript soldier = Play.Level1().Soldier;
        Animator anim = soldier.GetComponent<Animator>();
        Engine.Step(50);
        Assert.True(anim.GetBool("Run") && soldier.transform.position.z < 34);
        Assert.Equal(8, soldier.GetComponent<NavMeshAgent>().speed);
        Assert.False(anim.GetBool("EnemyPunch"));
        // At z 6 the soldier is near enough to punch, so its agent is switched off and it turns to
        // face -z, without starting the kick.
        soldier.transform.position = new Vector3(0, 0, 6);
        Engine.Step();
        Assert.True(anim.GetBool("EnemyPunch") && !anim.InState("EKick"));
        Assert.False(soldier.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal(new Vector3(0, 0, -1), soldier.transform.forward);
        // Moved back to z -14, the soldier must enter EKick, the state the test name ties to
        // kicking the car.
        soldier.transform.position = new Vector3(0, 0, -14);
        Engine.Step();
        Assert.True(anim.InState("EKick"));
    }

    [Fact]
    public void AttacksHurtTheSoldierAndZeroKillsIt()
    {
        Level1 level = Play.Level1();
        EnemyScript soldier = level.Soldier;
        // Read first so that only the soldier's death is measured.
        int score = ScoreManager.score;
        // KickAttack followed by one frame puts the hero into its kick, which is what lets the
        // Foot trigger count; health drops from the full 200 to 170, so a kick costs 30.
        level.Megatron.KickAttack();
        Engine.Step();
        soldier.gameObject.SendMessage("OnTriggerEnter", level.Foot);
        Assert.Equal(170, soldier.EnemyHealth);
        Assert.Equal(EnemyAnimationScript.EHitreaction, soldier.currentState);
        Assert.True(soldier.GetComponent<AudioSource>().isPlaying);
        // While the soldier lives, a missile costs it 120 and adds nothing to the score.
        soldier.gameObject.SendMessage("OnCollisionEnter", Missile);
        Assert.Equal(50, soldier.EnemyHealth);
        Assert.Equal(score, ScoreManager.score);
        // The second missile takes health from 50 to below zero. After one frame the soldier must
        // be dead: the Death bool is set, the agent, roaming and both colliders are off, the
        // surrender marker is hidden, DestroyItem has cleared the minimap icon, and 20 has been
        // added to the score.
        soldier.gameObject.SendMessage("OnCollisionEnter", Missile);
        Engine.Step();
        Assert.True(soldier.GetComponent<Animator>().GetBool("Death"));
        Assert.False(soldier.GetComponent<NavMeshAgent>().enabled || soldier.GetComponent<Roaming>().enabled);
        Assert.False(soldier.GetComponent<Collider>().enabled || soldier.col.enabled || soldier.surrender.activeSelf);
        Assert.Null(soldier.GetComponent<bl_MiniMapItem>().Icon);
        Assert.Equal(score + 20, ScoreManager.score);
    }

    [Fact]
    public void SoldierTakesNothingWithoutTheMatchingAttackAndTronsKickCounts()
    {
        // With bus2 the level plays Tron, and no attack has started yet, so neither the foot nor
        // the fist may hurt the soldier and he stays at 200.
        Level1 level = Play.Level1("bus2");
        GameObject soldier = level.Soldier.gameObject;
        soldier.SendMessage("OnTriggerEnter", level.Foot);
        soldier.SendMessage("OnTriggerEnter", level.Fist);
        Assert.Equal(200, level.Soldier.EnemyHealth);
        // Playing Tron's Kick state for one frame makes only the foot count; the fist still does
        // nothing, and the foot takes the same 30 as Megatron's kick.
        level.Hero.GetComponent<Animator>().Play("Kick");
        Engine.Step();
        soldier.SendMessage("OnTriggerEnter", level.Fist);
        Assert.Equal(200, level.Soldier.EnemyHealth);
        soldier.SendMessage("OnTriggerEnter", level.Foot);
        Assert.Equal(170, level.Soldier.EnemyHealth);
    }

    [Fact]
    public void EnemyCarHeadsForTheHero()
    {
        Level1 level = Play.Level1();
        // Within two frames the car's agent must aim at the hero's new position, and the car must
        // already be moving toward positive x.
        level.Megatron.transform.position = new Vector3(10, 0, 0);
        Engine.Step(2);
        Assert.Equal(new Vector3(10, 0, 0), level.EnemyCar.nav.destination);
        Assert.True(level.EnemyCar.transform.position.x > 0);
    }

    [Fact]
    public void GunnerStopsTurnsAndShootsWithinTwenty()
    {
        Level1 level = Play.Level1();
        EnemyCarShoot gun = level.EnemyCar.enemyShoot;
        // At z 10 the car is within range of the hero, so its agent is switched off in the first
        // frame.
        level.EnemyCar.transform.position = new Vector3(0, 0, 10);
        Engine.Step();
        Assert.False(level.EnemyCar.nav.enabled);
        Vector3 stop = gun.transform.position;
        // Over nine more frames the gun stays where it stopped, faces -z, and fires once for 2
        // damage, from 100 to 98. Sound, particles, light and a line all come on, and the line
        // runs from the gun to z 1, where the shot strikes.
        Engine.Step(9);
        Assert.Equal(stop, gun.transform.position);
        Assert.Equal(new Vector3(0, 0, -1), gun.transform.forward);
        Assert.Equal(98, level.Megatron.currentHealth);
        Assert.True(gun.GetComponent<AudioSource>().isPlaying && gun.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(gun.GetComponent<Light>().enabled && gun.gunLine.enabled);
        Assert.Equal(stop, gun.gunLine.GetPosition(0));
        Assert.Equal(1, gun.gunLine.GetPosition(1).z, 3);
        // At z 30 the car is out of range, so within eleven frames the light and line are off and
        // the agent drives again.
        level.EnemyCar.transform.position = new Vector3(0, 0, 30);
        Engine.Step(11);
        Assert.False(gun.GetComponent<Light>().enabled || gun.gunLine.enabled || !level.EnemyCar.nav.enabled);
    }

    [Fact]
    public void GunnerHoldsFireBeyondTwentyAndWhileTimeIsFrozen()
    {
        Level1 level = Play.Level1();
        level.EnemyCar.transform.position = new Vector3(0, 0, 17);
        Engine.Step(10);
        Assert.False(level.EnemyCar.enemyShoot.gunLine.enabled);
        // With timeScale at 0 the gunner must not fire, even at z 10, where it fires within nine
        // frames at normal speed; the hero keeps all 100.
        Time.timeScale = 0;
        level.EnemyCar.transform.position = new Vector3(0, 0, 10);
        Engine.Step(10);
        Assert.False(level.EnemyCar.enemyShoot.gunLine.enabled);
        Assert.Equal(100, level.Megatron.currentHealth);
    }

    [Fact]
    public void GunnerHurtsWhatItHitsOnTheHeroLayerAndMissesToFullRange()
    {
        Level1 level = Play.Level1();
        EnemyCarShoot gun = level.EnemyCar.enemyShoot;
        // With the hero moved aside to x 10, the player's car stands in the line of fire. Its bar
        // falls to 0 and the line ends on it at z -3.
        level.Megatron.transform.position = new Vector3(10, 0, 0);
        level.EnemyCar.transform.position = new Vector3(0, 0, 10);
        Engine.Step(10);
        Assert.Equal(0, level.PlayerCar.HealthBar.fillAmount);
        Assert.Equal(-3, gun.gunLine.GetPosition(1).z, 3);
        // Once the car's collider is off the shot hits nothing, so the line runs the full 100
        // along the gun's forward, and the hero, off the line, keeps 100.
        level.PlayerCar.GetComponent<Collider>().enabled = false;
        Engine.Step(8);
        Assert.Equal(gun.transform.position + gun.transform.forward * 100, gun.gunLine.GetPosition(1));
        Assert.Equal(100, level.Megatron.currentHealth);
    }

    [Fact]
    public void KickKnocksTheCarOut()
    {
        Level1 level = Play.Level1();
        EnemyDamageEffect car = level.EnemyCar;
        int score = ScoreManager.score;
        // A kicking foot knocks the car out at once. Driving, both guns and the agent stop, and
        // the body is thrown forward with upward speed twice its forward speed. Fire and sound
        // start, the surrender marker hides, the minimap icon goes and every material turns black.
        level.Megatron.KickAttack();
        Engine.Step();
        car.gameObject.SendMessage("OnTriggerEnter", level.Foot);
        Assert.False(car.GetComponent<EnemyCar>().enabled || car.enemyShoot.enabled || car.enemyShoot2.enabled || car.nav.enabled);
        Vector3 thrown = car.GetComponent<Rigidbody>().velocity;
        Assert.True(thrown.y == 2 * thrown.z && thrown.z > 0);
        Assert.True(car.GetComponent<ParticleSystem>().isPlaying && car.GetComponent<AudioSource>().isPlaying);
        Assert.False(car.Surrender.activeSelf);
        Assert.Null(car.GetComponent<bl_MiniMapItem>().Icon);
        Assert.All(car.mat.GetComponent<Renderer>().materials, m => Assert.Equal(Color.black, m.color));
        // Hitting the wreck again with the foot or a missile must not score a second time, so the
        // total rises only by the car's 5.
        car.gameObject.SendMessage("OnTriggerEnter", level.Foot);
        car.gameObject.SendMessage("OnCollisionEnter", Missile);
        Assert.Equal(score + 5, ScoreManager.score);
    }

    [Fact]
    public void BurnAboveZeroLeavesTheCarRunningAndAMissileKnocksItOutAtOnce()
    {
        EnemyDamageEffect car = Play.Level1().EnemyCar;
        // Burning 199 of the car's 200 leaves 1, so it keeps driving and shows its marker. A
        // missile then knocks it out regardless and throws it straight up, with no z speed.
        car.Burn(199, Vector3.zero);
        Assert.True(car.GetComponent<EnemyCar>().enabled && car.Surrender.activeSelf);
        car.gameObject.SendMessage("OnCollisionEnter", Missile);
        Assert.False(car.GetComponent<EnemyCar>().enabled || car.Surrender.activeSelf);
        Vector3 thrown = car.GetComponent<Rigidbody>().velocity;
        Assert.True(thrown.y > 0 && thrown.z == 0);
    }

    [Fact]
    public void SpawnerCopiesTheCarAtASpawnPoint()
    {
        Level1 level = Play.Level1();
        // After 500 frames a third Surrender tag exists. Its parent is a spawned copy with its own
        // EnemyDamageEffect, wired to the copy's own NavMeshAgent, which the second gun shares,
        // and it sits within 1 of a spawn point.
        Engine.Step(500);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Surrender");
        Assert.Equal(3, enemies.Length);
        GameObject copy = enemies[2].transform.parent.gameObject;
        EnemyDamageEffect effect = copy.GetComponent<EnemyDamageEffect>();
        Assert.NotSame(level.EnemyCar, effect);
        Assert.Same(copy.GetComponent<NavMeshAgent>(), effect.nav);
        Assert.Same(effect.nav, effect.enemyShoot2.nav);
        Assert.Contains(level.Spawner.spawnPoints, point => Vector3.Distance(point.position, copy.transform.position) < 1);
    }

    [Fact]
    public void ExplosionsPlayAndGoAfterTheirHits()
    {
        Level1 level = Play.Level1();
        // The missile's ExplosionEffect plays on any hit, even a wall, and is gone eight frames
        // later. The shell's ExplosionEffectTankShoot stays after a wall and goes only eight
        // frames after hitting the hero.
        GameObject missile = new GameObject("missile"), shell = new GameObject("shell");
        ParticleSystem fire = missile.AddComponent<ParticleSystem>();
        missile.AddComponent<ExplosionEffect>();
        shell.AddComponent<ParticleSystem>();
        shell.AddComponent<ExplosionEffectTankShoot>();
        Engine.Step();
        var wall = new Collision(new GameObject("wall"));
        missile.SendMessage("OnCollisionEnter", wall);
        shell.SendMessage("OnCollisionEnter", wall);
        Assert.True(fire.isPlaying);
        Engine.Step(8);
        Assert.False(missile.activeInHierarchy);
        Assert.True(shell.activeInHierarchy);
        shell.SendMessage("OnCollisionEnter", new Collision(level.Hero));
        Engine.Step(8);
        Assert.False(shell.activeInHierarchy);
    }

    [Fact]
    public void ScoreAddsUpTheEnemiesScoreValues()
    {
        Level1 level = Play.Level1();
        int score = ScoreManager.score;
        // The soldier is worth 20 and the car 5. Burning the already dead car again adds nothing,
        // so the total rises by 25.
        level.Soldier.DieEnemy(200, Vector3.zero);
        level.EnemyCar.Burn(200, Vector3.zero);
        level.EnemyCar.Burn(1, Vector3.zero);
        Assert.Equal(score + 25, ScoreManager.score);
    }
}

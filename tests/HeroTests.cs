/*
 * Checks the player's hero against input, buttons, enemy hits and water, using a fresh Level1
 * advanced with Engine.Step. The hero is Megatron by default and Tron with bus2. Input is set
 * before the frames that read it, and Play.Logged captures the console output written during those
 * frames. For Megatron, the tests expect its Animator and the hulkAnim model to change together.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests
{
    [Fact]
    public void JoystickAndKeysDriveTheAnimatorsAndTheBody()
    {
        Level1 level = Play.Level1();
        Animator anim = level.Megatron.GetComponent<Animator>();
        Rigidbody body = level.Megatron.GetComponent<Rigidbody>();
        level.Megatron.transform.position = new Vector3(5, 0, 0);
        // The axis and keys stay held through both frames, and c is pressed only before the
        // second. Together they must set walk and both speeds to 1, reach the Transform state and
        // jump with an upward speed of 30, moving along z only.
        Input.SetAxis("Vertical", 1);
        Input.SetKey("x", true);
        Input.SetKey("space", true);
        string log = Play.Logged(() =>
        {
            Engine.Step();
            Input.SetKey("c", true);
            Engine.Step();
        });
        Assert.Equal(1, level.Megatron.hulkAnim.GetFloat("Walk"));
        Assert.Equal(1, anim.GetFloat("Speed"));
        Assert.Equal(1, anim.GetFloat("SpeedN"));
        Assert.True(anim.InState("Transform"));
        Assert.True(anim.GetBool("Jump"));
        Assert.Equal(30f, body.velocity.y, 3);
        Assert.True(body.velocity.z > 0 && body.velocity.x == 0);
        Assert.Contains("Jumping", log);
    }

    [Fact]
    public void ButtonsPlayTheirAnimationsOnBothModels()
    {
        CharacterScript hero = Play.Level1().Megatron;
        Animator anim = hero.GetComponent<Animator>();
        // Each button must play its state on both models at once, without a frame step.
        hero.jump();
        Assert.True(hero.hulkAnim.InState("jump"));
        hero.KickAttack();
        Assert.True(hero.hulkAnim.InState("kick") && anim.InState("Kick"));
        hero.PunchAttack();
        Assert.True(hero.hulkAnim.InState("Punch") && anim.InState("Punch"));
    }

    [Fact]
    public void HitsTakeHealthAndBarDownAndZeroLosesTheLevel()
    {
        Level1 level = Play.Level1();
        CharacterScript hero = level.Megatron;
        // The soldier's col trigger counts as an enemy hit, giving a hit reaction on both models
        // and a sound. A Bullet collision then takes 0.2, leaving 99.8 and a bar of 0.998, which
        // is health over 100.
        hero.gameObject.SendMessage("OnTriggerEnter", level.Soldier.col);
        Assert.True(hero.GetComponent<Animator>().InState("HitReaction") && hero.hulkAnim.InState("hit impact"));
        Assert.True(hero.GetComponent<AudioSource>().isPlaying);
        hero.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("bullet") { tag = "Bullet" }));
        Assert.Equal(99.8f, hero.currentHealth, 3);
        Assert.Equal(0.998f, hero.HealthBar.fillAmount, 4);

        // Taking exactly the remaining health kills the hero on both models and hides the
        // controls. The lose screen is still off after 145 frames and must be on within 10 more,
        // with an interstitial logged and time frozen.
        hero.TakeDamage(99.8f, Vector3.zero);
        Assert.True(hero.GetComponent<Animator>().InState("Death") && hero.hulkAnim.InState("death"));
        Assert.False(hero.Controls.activeSelf);
        Engine.Step(145);
        Assert.False(level.YouLose.activeSelf);
        string log = Play.Logged(() => Engine.Step(10));
        Assert.Contains("interstitial", log);
        Assert.True(level.YouLose.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WaterStartsTheParticlesAndGroundStopsThem()
    {
        CharacterScript hero = Play.Level1().Megatron;
        ParticleSystem particles = hero.GetComponent<ParticleSystem>();
        // Particles start on entering a Water trigger and stop on entering Ground.
        hero.gameObject.SendMessage("OnTriggerEnter", new GameObject("water") { tag = "Water" }.AddComponent<Collider>());
        Assert.True(particles.isPlaying);
        hero.gameObject.SendMessage("OnTriggerEnter", new GameObject("ground") { tag = "Ground" }.AddComponent<Collider>());
        Assert.False(particles.isPlaying);
    }

    [Fact]
    public void EnemyCarShotsBringTronDownToLosing()
    {
        Level1 level = Play.Level1("bus2");
        // Tron loses 2 per shot as Megatron does; left under fire for 600 frames, he dies, his
        // controls hide and the level is lost.
        level.EnemyCar.transform.position = new Vector3(0, 0, 10);
        Engine.Step(10);
        Assert.Equal(98, level.Tron.currentHealth);
        Assert.True(level.Tron.HealthBar.fillAmount < 1);
        Engine.Step(600);
        Assert.True(level.Tron.GetComponent<Animator>().InState("Death"));
        Assert.False(level.Tron.Controls.activeSelf);
        Assert.True(level.YouLose.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AnimatorStatesReachTheScriptsThroughTheBehaviours()
    {
        Level1 level = Play.Level1();
        // Each script's currentState must follow its animator immediately, without a frame step,
        // for Megatron, Tron and the soldier.
        level.Megatron.KickAttack();
        Assert.Equal(Megatron2AnimationStates.Kick, level.Megatron.currentState);
        level.Megatron.PunchAttack();
        Assert.Equal(Megatron2AnimationStates.Punch, level.Megatron.currentState);
        level.Tron.GetComponent<Animator>().Play("Kick");
        Assert.Equal(TronAnimationStates.Kick, level.Tron.currentState);
        level.Soldier.GetComponent<Animator>().Play("EKick");
        Assert.Equal(EnemyAnimationScript.EKick, level.Soldier.currentState);
    }
}

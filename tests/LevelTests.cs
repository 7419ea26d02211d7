/*
 * Checks the player's car, the prop, the camera switch and its tip, the choice of hero, and the
 * win screen and its restart, each on a fresh Level1 advanced frame by frame with Engine.Step.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void ContactsAndShotsWearThePlayersCarDownToLosing()
    {
        CarDamage car = Play.Level1().PlayerCar;
        // An EFoot trigger throws the car forward with upward speed twice its forward speed. A
        // Bullet trigger then leaves the bar at 0.96.
        car.gameObject.SendMessage("OnTriggerEnter", new GameObject("foot") { tag = "EFoot" }.AddComponent<Collider>());
        Vector3 thrown = car.GetComponent<Rigidbody>().velocity;
        Assert.True(thrown.y == 2 * thrown.z && thrown.z > 0);
        car.gameObject.SendMessage("OnTriggerEnter", new GameObject("bullet") { tag = "Bullet" }.AddComponent<Collider>());
        Assert.Equal(0.96f, car.HealthBar.fillAmount, 4);
        // TakeDamage with 1 here must destroy the car, with sound, fire and hidden controls. The
        // lose screen then waits as the hero's does: off after 145 frames, then on with an
        // interstitial within 10 more, with time frozen.
        car.TakeDamage(1, Vector3.zero);
        Assert.True(car.audi.isPlaying && car.GetComponent<ParticleSystem>().isPlaying && !car.Controls.activeSelf);
        Engine.Step(145);
        Assert.False(car.Youlose.activeSelf);
        Assert.Contains("interstitial", Play.Logged(() => Engine.Step(10)));
        Assert.True(car.Youlose.activeSelf && Time.timeScale == 0);
    }

    [Fact]
    public void CarScriptShowsTheShareOfHundredLeftAndLosesAtZero()
    {
        Level1 level = Play.Level1();
        CarScript car = level.PlayerCar.GetComponent<CarScript>();
        // The bar shows health out of 100: 25 damage leaves 0.75 with the game still on, and the
        // other 75 reaches zero, starting the particles and the lose screen.
        car.CarDamage(25, Vector3.zero);
        Assert.Equal(0.75f, car.HealthBar.fillAmount);
        Assert.False(level.YouLose.activeSelf);
        car.CarDamage(75, Vector3.zero);
        Assert.True(car.GetComponent<ParticleSystem>().isPlaying && level.YouLose.activeSelf);
    }

    [Fact]
    public void OnlyAKickingFootThrowsTheProp()
    {
        Level1 level = Play.Level1();
        Rigidbody prop = level.Prop.GetComponent<Rigidbody>();
        // A foot during a punch leaves the prop at rest. Only during a kick does it throw the
        // prop, with upward speed twice its forward speed.
        level.Megatron.PunchAttack();
        Engine.Step();
        level.Prop.gameObject.SendMessage("OnTriggerEnter", level.Foot);
        Assert.Equal(Vector3.zero, prop.velocity);
        level.Megatron.KickAttack();
        Engine.Step();
        level.Prop.gameObject.SendMessage("OnTriggerEnter", level.Foot);
        Assert.True(prop.velocity.y == 2 * prop.velocity.z && prop.velocity.z > 0);
    }

    [Fact]
    public void ClicksToggleTheMainAndTheCarCamera()
    {
        CameraSwitchTransformer cameras = Play.Level1().CameraSwitch;
        // Each click flips which camera is active, and the first click must bring up the main one.
        cameras.OnClick();
        Assert.True(cameras.MainCamera.activeSelf && !cameras.CarCamera.activeSelf);
        cameras.OnClick();
        Assert.True(!cameras.MainCamera.activeSelf && cameras.CarCamera.activeSelf);
    }

    [Fact]
    public void CarCameraTipShowsFromFiveToEightSeconds()
    {
        GameObject tip = Play.Level1().CameraInfo.CameraTip;
        Engine.Step(240);
        Assert.False(tip.activeSelf);
        Engine.Step(20);
        Assert.True(tip.activeSelf);
        Engine.Step(150);
        Assert.False(tip.activeSelf);
    }

    [Theory]
    [InlineData("bus1", true)]
    [InlineData("bus2", false)]
    public void TheChosenHeroIsShownWithHisControlsCameraAndJoystick(string bus, bool megatron)
    {
        // bus1 activates Megatron's model, controls, camera and missile joystick and hides Tron's;
        // bus2 does the reverse.
        FireBeamScript level = Play.Level1(bus).Level;
        Assert.All(new[] { level.MegatronX, level.MegatronControls, level.MegatronCamera, level.MegatronMissileJoystick }, o => Assert.Equal(megatron, o.activeSelf));
        Assert.All(new[] { level.Tron, level.TronControls, level.TronCamera, level.TronMissileJoystick }, o => Assert.Equal(!megatron, o.activeSelf));
    }

    [Fact]
    public void YouWonWhenNoEnemyIsLeftTheTipHidesAndOnClickLoadsLevel1Anew()
    {
        Level1 level = Play.Level1();
        // Killing only the soldier must not win. Once the car is burned too, the win screen and
        // the tip appear within 240 frames, and the tip hides within 20 more.
        level.Soldier.DieEnemy(200, Vector3.zero);
        Engine.Step();
        Assert.False(level.YouWon.activeSelf);
        level.EnemyCar.Burn(200, Vector3.zero);
        Engine.Step(240);
        Assert.True(level.YouWon.activeSelf && level.Level.Tip.activeSelf);
        Engine.Step(20);
        Assert.False(level.Level.Tip.activeSelf);
        // OnClick loads Level1 again: a new Level1 becomes current, the old hero is no longer in
        // the hierarchy, and two Surrender tags exist.
        level.Level.OnClick();
        Assert.NotSame(level, Level1.Current);
        Assert.False(level.Megatron.gameObject.activeInHierarchy);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Surrender").Length);
    }
}

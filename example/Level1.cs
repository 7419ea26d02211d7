using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds Level1's objects and wires them as the scene does. Both heroes start hidden; FireBeamScript
/// shows the one chosen in PlayerPrefs "selectedbus" at Start.
/// </summary>
public class Level1 {

    public static Level1 Current;
    public FireBeamScript Level;
    public CharacterScript Megatron;
    public TronCharacterScript Tron;
    public EnemyScript Soldier;
    public EnemyDamageEffect EnemyCar;
    public CarDamage PlayerCar;
    public CarSpawn Spawner;
    public AddForce Prop;
    public CameraSwitchTransformer CameraSwitch;
    public CarCameraInfoTip CameraInfo;
    public GameObject YouWon;
    public GameObject YouLose;
    // The chosen hero, with his foot and fist.
    public GameObject Hero;
    public Collider Foot;
    public Collider Fist;

    /// <summary>Makes this builder the "Level1" scene of SceneManager.LoadScene.</summary>
    public static void Register()
    {
        SceneManager.Register("Level1", () => Current = new Level1());
    }

    Level1()
    {
        bool tron = PlayerPrefs.GetString("selectedbus") == "bus2";
        YouWon = Make("YouWon", active: false);
        YouLose = Make("YouLose", active: false);
        GameObject megatronX = MakeHero("MegatronX", !tron);
        GameObject tronX = MakeHero("Tron", tron);
        GameObject soldier = Make("EnemySoldier", new Vector3(0, 0, 40));
        GameObject car = Make("EnemyCar", new Vector3(0, 0, 60));
        GameObject playerCar = Make("PlayerCar", new Vector3(0, 0, -5));

        Level = Make("Level").AddComponent<FireBeamScript>();
        Level.Tip = Make("Tip");
        Level.YouWon = YouWon;
        Level.MegatronX = megatronX;
        Level.MegatronControls = Make("MegatronControls", active: false);
        Level.MegatronCamera = Make("MegatronCamera", active: false);
        Level.MegatronMissileJoystick = Make("MegatronMissileJoystick", active: false);
        Level.Tron = tronX;
        Level.TronControls = Make("TronControls", active: false);
        Level.TronCamera = Make("TronCamera", active: false);
        Level.TronMissileJoystick = Make("TronMissileJoystick", active: false);

        Animator anim = megatronX.AddComponent<Animator>();
        anim.AddBehaviour("Kick", new CharacterBehaviourScript { BehaviourState = Megatron2AnimationStates.Kick });
        anim.AddBehaviour("Punch", new CharacterBehaviourScript { BehaviourState = Megatron2AnimationStates.Punch });
        megatronX.AddComponent<Rigidbody>();
        megatronX.AddComponent<AudioSource>();
        megatronX.AddComponent<ParticleSystem>();
        Megatron = megatronX.AddComponent<CharacterScript>();
        Megatron.hulkAnim = Make("Hulk", parent: megatronX).AddComponent<Animator>();
        Megatron.HealthBar = Make("MegatronHealth").AddComponent<Image>();
        Megatron.Controls = Level.MegatronControls;
        Megatron.YouLose = YouLose;
        Megatron.en = soldier;

        Animator tronAnim = tronX.AddComponent<Animator>();
        tronAnim.AddBehaviour("Kick", new TronBehaviourScript { BehaviourState = TronAnimationStates.Kick });
        tronAnim.AddBehaviour("Punch", new TronBehaviourScript { BehaviourState = TronAnimationStates.Punch });
        Tron = tronX.AddComponent<TronCharacterScript>();
        Tron.HealthBar = Make("TronHealth").AddComponent<Image>();
        Tron.Controls = Level.TronControls;
        Tron.YouLose = YouLose;

        soldier.AddComponent<NavMeshAgent>();
        soldier.AddComponent<Roaming>();
        Animator soldierAnim = soldier.AddComponent<Animator>();
        soldierAnim.AddBehaviour("EHitreaction", new EnemyBehaviourScript { BehaviourState = EnemyAnimationScript.EHitreaction });
        soldierAnim.AddBehaviour("EKick", new EnemyBehaviourScript { BehaviourState = EnemyAnimationScript.EKick });
        soldier.AddComponent<AudioSource>();
        soldier.AddComponent<Collider>();
        soldier.AddComponent<bl_MiniMapItem>();
        Soldier = soldier.AddComponent<EnemyScript>();
        Soldier.Car = playerCar;
        Soldier.ch = megatronX;
        Soldier.th = tronX;
        Soldier.surrender = Make("Surrender", parent: soldier, tag: "Surrender");
        Soldier.col = Make("EnemyFist", parent: soldier, tag: "EPunch").AddComponent<Collider>();

        NavMeshAgent carAgent = car.AddComponent<NavMeshAgent>();
        carAgent.speed = 6;
        car.AddComponent<EnemyCar>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<ParticleSystem>();
        car.AddComponent<AudioSource>();
        car.AddComponent<Collider>().radius = 2;
        car.AddComponent<bl_MiniMapItem>();
        EnemyCar = car.AddComponent<EnemyDamageEffect>();
        EnemyCar.ch = megatronX;
        EnemyCar.th = tronX;
        EnemyCar.nav = carAgent;
        EnemyCar.enemyShoot = MakeGun(car, carAgent);
        EnemyCar.enemyShoot2 = MakeGun(car, carAgent);
        EnemyCar.Surrender = Make("Surrender", parent: car, tag: "Surrender");
        EnemyCar.mat = Make("Body", parent: car);
        EnemyCar.mat.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };

        playerCar.layer = LayerMask.NameToLayer("Hero");
        playerCar.AddComponent<Rigidbody>();
        playerCar.AddComponent<ParticleSystem>();
        playerCar.AddComponent<AudioSource>();
        playerCar.AddComponent<Collider>().radius = 2;
        Make("ShootPoint", parent: playerCar, tag: "ShootPoint");
        Image carBar = Make("CarHealth").AddComponent<Image>();
        PlayerCar = playerCar.AddComponent<CarDamage>();
        PlayerCar.HealthBar = carBar;
        PlayerCar.Youlose = YouLose;
        PlayerCar.Controls = tron ? Level.TronControls : Level.MegatronControls;
        PlayerCar.target = soldier.transform;
        CarScript carScript = playerCar.AddComponent<CarScript>();
        carScript.HealthBar = carBar;
        carScript.youLose = YouLose;

        CameraSwitch = Make("CameraSwitch").AddComponent<CameraSwitchTransformer>();
        CameraSwitch.MainCamera = Make("MainCamera", active: false);
        CameraSwitch.CarCamera = Make("CarCamera", parent: playerCar);
        CameraInfo = Make("CarCameraInfo").AddComponent<CarCameraInfoTip>();
        CameraInfo.CameraTip = Make("CameraTip", active: false);

        GameObject crate = Make("Crate", new Vector3(3, 0, 3));
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<Collider>();
        Prop = crate.AddComponent<AddForce>();
        Prop.ch = megatronX;
        Prop.target = megatronX.transform;

        Spawner = Make("CarSpawn").AddComponent<CarSpawn>();
        Spawner.car = car;
        Spawner.spawnTime = 10;
        Spawner.spawnPoints = new[] { Make("SpawnPoint", new Vector3(-30, 0, 60)).transform, Make("SpawnPoint", new Vector3(30, 0, 60)).transform };
    }

    GameObject MakeHero(string name, bool chosen)
    {
        GameObject hero = Make(name, tag: "Player", active: false);
        hero.layer = LayerMask.NameToLayer("Hero");
        hero.AddComponent<Collider>();
        Collider foot = Make("Foot", parent: hero, tag: "Foot").AddComponent<Collider>();
        Collider fist = Make("Fist", parent: hero, tag: "Punch").AddComponent<Collider>();
        if (chosen)
        {
            Hero = hero;
            Foot = foot;
            Fist = fist;
        }
        return hero;
    }

    static EnemyCarShoot MakeGun(GameObject car, NavMeshAgent nav)
    {
        GameObject gun = Make("Gun", parent: car);
        // The shot's line and light are off until it fires.
        gun.AddComponent<LineRenderer>().enabled = false;
        gun.AddComponent<Light>().enabled = false;
        gun.AddComponent<ParticleSystem>();
        gun.AddComponent<AudioSource>();
        EnemyCarShoot shoot = gun.AddComponent<EnemyCarShoot>();
        shoot.nav = nav;
        return shoot;
    }

    /// <summary>A new object at a place relative to its parent, if it has one.</summary>
    static GameObject Make(string name, Vector3 at = default, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var made = new GameObject(name) { tag = tag, activeSelf = active };
        if (parent != null)
        {
            made.transform.parent = parent.transform;
            at += parent.transform.position;
        }
        made.transform.position = at;
        return made;
    }
}

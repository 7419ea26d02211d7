/*
 * Each frame finds the "ShootPoint" object and, while it lies within 20 units, stops the
 * NavMeshAgent, turns toward it and fires a hitscan shot no more often than timeBetweenBullets. A
 * shot raycasts straight ahead against the "Hero" layer, damages every damage component found on
 * the hit collider, and draws the line to the hit point or to full range. DisableEffects then
 * turns the light and line off after effectsDisplayTime. Awake must cache the components before
 * the first Update.
 */
using UnityEngine;

public class EnemyCarShoot : MonoBehaviour {
    public GameObject Megatron;
    public float damagePerShot = 1f;
    public float timeBetweenBullets = 0.15f;
    public float range = 100f;
    private float timer;
    private Ray shootRay;
    private RaycastHit shootHit;
    private int shootableMask;
    public LineRenderer gunLine;
    private Light gunLight;
    private ParticleSystem gunParticles;
    private float effectsDisplayTime = 0.2f;
    private AudioSource gunAudio;
    private float distance;
    public NavMeshAgent nav;
    // Use this for initialization
    void Awake()
    {
        shootableMask = LayerMask.GetMask("Hero");
        gunLine = GetComponent<LineRenderer>();
        gunLight = GetComponent<Light>();
        gunParticles = GetComponent<ParticleSystem>();
        gunAudio = GetComponent<AudioSource>();
    }
    void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
        // Grows every frame and is reset only by Shoot; at 60 fps it reaches 0.15 after about nine
        // frames.
        timer += Time.deltaTime;
        // Looked up on every frame, so a missing "ShootPoint" object leaves Megatron null and the
        // next line fails.
        Megatron = GameObject.FindGameObjectWithTag("ShootPoint");
        distance = Vector3.Distance(transform.position, Megatron.transform.position);
        EnemyAttackCar();
    }

    private void EnemyAttackCar()
    {
        if (distance < 20)
        {
            nav.enabled = false;
        }
        if (distance < 20 && Megatron.activeInHierarchy && timer >= timeBetweenBullets && Time.timeScale != 0)
        {
            transform.LookAt(Megatron.transform);
            
            ShootSettings();
        }
        
        // Pursuit resumes as soon as the target is 20 units or more away.
        nav.enabled = distance >= 20;
    }
    public void ShootSettings()
    {
        Shoot();

        Invoke("DisableEffects", effectsDisplayTime);
    }
    public void Shoot()
    {
        timer = 0.0f;
        gunAudio.Play();
        gunLight.enabled = true;
        // Stopping first makes the particles restart from the beginning on each shot.
        gunParticles.Stop();
        gunParticles.Play();
        gunLine.enabled = true;
        gunLine.SetPosition(0, transform.position);

        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;

        // The "Hero" mask limits hits to that layer, so other colliders never block or take a
        // shot.
        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
        {
            // Each component is checked on its own, so a collider holding several of them takes
            // damage from each.
            CharacterScript chara = shootHit.collider.GetComponent<CharacterScript>();
            CarDamage car = shootHit.collider.GetComponent<CarDamage>();
            TronCharacterScript tronchara = shootHit.collider.GetComponent<TronCharacterScript>();

            if (chara != null)
            {
                chara.TakeDamage(damagePerShot, shootHit.normal);
            }
            if (car != null)
            {
                car.TakeDamage(damagePerShot, shootHit.point);
            }
            if (tronchara != null)
            {
                tronchara.TakeDamage(damagePerShot, shootHit.point);
            }
            gunLine.SetPosition(1, shootHit.point);
        }
        else
        {
            // On a miss the line ends range units ahead, 100 by default.
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
        }
    }
    public void DisableEffects()
    {
        // Particles and audio are left to finish on their own.
        gunLight.enabled = false;
        gunLine.enabled = false;
    }
}

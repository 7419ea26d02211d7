/*
 * Tracks a chasing car enemy's health and puts it out of action in three ways: a "Foot" trigger
 * while either character is in its Kick state, a collision with a "BulletH" object, or Burn
 * bringing health to zero. Each way turns off the chase and both shooting scripts and the
 * NavMeshAgent, plays particles and audio, hides Surrender, removes the minimap item, blackens the
 * car and adds scoreValue. Surrender.activeSelf is the guard, so a car is defeated and scored only
 * once. Update refreshes the player and both characters' animation states, which the trigger check
 * reads.
 */
using UnityEngine;

public class EnemyDamageEffect : MonoBehaviour
{
    public GameObject matz;
    private Rigidbody rigi;
    /// <summary>
    /// With the default force mode and a 0.02 s fixed step, up gives an impulse of 4000 and forward
    /// one of 2000.
    /// </summary>
    public float forward = 100000f;
    public float up = 200000f;
    public GameObject mat;
    public Renderer rend;
    /// <summary>
    /// Copied into enemyHealth in Awake, so four Burn calls of 50 defeat the car.
    /// </summary>
    private float startingHealth = 200f;
    public GameObject target;
    public GameObject Hand;
    public GameObject ch;
    public GameObject th;
    private CharacterScript character;
    private TronCharacterScript trochar;
    public float enemyHealth;
    private EnemyScript enemy;
    public Megatron2AnimationStates robo;
    public EnemyAnimationScript enem;
    public TronAnimationStates trono;
    private Animator roboAnim;
    private Animator troAnim;
    public int scoreValue = 5;
    public NavMeshAgent nav;
    public EnemyCarShoot enemyShoot;
    public EnemyCarShoot enemyShoot2;
    public TankShoot tankshoot;
    private ParticleSystem par;
    private AudioSource audi;
    public GameObject Surrender;
    bool immediate;
    void Start()
    {
        audi = GetComponent<AudioSource>();
        rigi = GetComponent<Rigidbody>();
        // Start needs Animators on ch and th and the character scripts on the same objects, or
        // Update fails.
        roboAnim = ch.GetComponent<Animator>();
        troAnim = th.GetComponent<Animator>();

        character = roboAnim.gameObject.GetComponent<CharacterScript>();
        trochar = troAnim.gameObject.GetComponent<TronCharacterScript>();
        par = GetComponent<ParticleSystem>();
    }


    void Update()
    {
        target = GameObject.FindGameObjectWithTag("Player");
        robo = character.currentState;
        trono = trochar.currentState;
    }
    void Awake()
    {
        enemyHealth = startingHealth;
    }

    void OnTriggerEnter(Collider col)
    {
        // A kick from either character counts, but a punch does nothing to this car.
        if (Surrender.activeSelf && col.gameObject.tag == "Foot" && (robo == Megatron2AnimationStates.Kick || trono == TronAnimationStates.Kick))
        {
            Debug.Log("Kick");
            GetComponent<EnemyCar>().enabled = false;
            enemyShoot.enabled = false;
            enemyShoot2.enabled = false;
            nav.enabled = false;
            rigi.AddForce(Vector3.up * up); 
            // Pushes the car along the player's facing, so it flies away from the kicker.
            rigi.AddForce(target.transform.forward * forward);
            par.Play();
          
            audi.Play();
            Surrender.SetActive(false);
            GetComponent<bl_MiniMapItem>().DestroyItem(immediate);

            mat.GetComponent<Renderer>().material.color = Color.black;
            // Blackens both the first and second materials, so the renderer needs at least two.
            mat.GetComponent<Renderer>().materials[1].color = Color.black;

            ScoreManager.score += scoreValue;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (Surrender.activeSelf && col.gameObject.tag == "BulletH")
        {
            Debug.Log("BulletH");
            GetComponent<EnemyCar>().enabled = false;
            enemyShoot.enabled = false;
            enemyShoot2.enabled = false;
            nav.enabled = false;
            // A bullet only lifts the car, with no forward push.
            rigi.AddForce(Vector3.up * up);

            par.Play();

            audi.Play();
            Surrender.SetActive(false);
            GetComponent<bl_MiniMapItem>().DestroyItem(immediate);

            mat.GetComponent<Renderer>().material.color = Color.black;
            mat.GetComponent<Renderer>().materials[1].color = Color.black;

            ScoreManager.score += scoreValue;
        }
    }

    public void Burn(float amount, Vector3 hitpoint)
    {
        // Health keeps falling after defeat, but the Surrender check stops the defeat steps from
        // repeating.
        enemyHealth -= amount;
        if (enemyHealth <= 0.0f && Surrender.activeSelf)
        {
            GetComponent<EnemyCar>().enabled = false;
            enemyShoot.enabled = false;
            enemyShoot2.enabled = false;
            nav.enabled = false;
            par.Play();

            audi.Play();
           
            
            GetComponent<bl_MiniMapItem>().DestroyItem(immediate);
            Surrender.SetActive(false);
            
            mat.GetComponent<Renderer>().material.color = Color.black;
            mat.GetComponent<Renderer>().materials[1].color = Color.black;

            ScoreManager.score += scoreValue;
        }
    }
}

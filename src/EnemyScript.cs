/*
 * Drives a melee enemy: every frame it finds the player, reads both characters' animation states
 * and measures the distance to the player and to Car before running its attack and run checks. It
 * punches and halts within 7 units of the player, plays a kick within 10 of Car, and runs at speed
 * 8 within 50. Punches and kicks cost 30 health and "BulletH" hits cost 120, both through
 * DieEnemy; at zero it dies, shuts down movement and colliders, hides surrender and scores 20.
 * Awake sets health to 200 before Start caches components.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    bool immediate;
    /// <summary>
    /// EnemyBehaviourScript writes the Animator's current state here on each state entry.
    /// </summary>
    public EnemyAnimationScript currentState = EnemyAnimationScript.EWalk;
    public GameObject Megatron;
    public GameObject Car;
    GameObject Bike;
    int randomVariable;
    public Megatron2AnimationStates robo;
    public TronAnimationStates trono;
    private Animator Eanim;
    public GameObject ch;
    public GameObject th;
    private Animator roboAnim;
    public CharacterScript character;
    public TronCharacterScript tcharacter;
    public float EnemyHealth;
    private AudioSource audi;
    private Animator TronAnim;
    private Vector3 hit;
    private float distance;
    /// <summary>
    /// From 200 health, seven punches or kicks kill (six leave 20), while two bullets do (one
    /// leaves 80).
    /// </summary>
    private float attackDamage = 30f;
    private float distanceC;
    private float distanceB;
    public int scoreValue = 20;
    private float startingHealth = 200f;
    public GameObject surrender;
    public Collider col;
    public GameObject BlowImpact;
    void Start()
    {
        Eanim = GetComponent<Animator>();
        roboAnim = ch.GetComponent<Animator>();
        TronAnim = th.GetComponent<Animator>();

        character = roboAnim.gameObject.GetComponent<CharacterScript>();
        tcharacter = TronAnim.gameObject.GetComponent<TronCharacterScript>();
        audi = GetComponent<AudioSource>();
    }
    void Awake()
    {
        EnemyHealth = startingHealth;
    }

    void Update()
    {
        // Replaces any value set in the inspector with the "Player" object on every frame.
        Megatron = GameObject.FindGameObjectWithTag("Player");
        robo = character.currentState;
        trono = tcharacter.currentState;
        distanceC = Vector3.Distance(transform.position, Car.transform.position);
        distance = Vector3.Distance(transform.position, Megatron.transform.position);
        // EnemyAttack runs first, so its NavMeshAgent change is in place before Run sets the
        // speed.
        EnemyAttack();
        EnemyAttackC();
        EnemyAttackB();
        Run();
    }

  

    void OnTriggerEnter(Collider col)
    {
        // A hit counts only when the tag matches the attack the character is playing: "Punch" with
        // Punch, "Foot" with Kick.
        if (col.gameObject.tag == "Punch" && robo == Megatron2AnimationStates.Punch || col.gameObject.tag == "Foot" && robo == Megatron2AnimationStates.Kick || col.gameObject.tag == "Punch" && trono == TronAnimationStates.Punch || col.gameObject.tag == "Foot" && trono == TronAnimationStates.Kick && EnemyHealth>0)
        {
            Eanim.Play("EHitreaction");
            audi.Play();
            DieEnemy(attackDamage, hit);
        }
    }

   void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "BulletH")
        {
            Eanim.Play("EHitreaction");
            DieEnemy(120f, hit);
        }
    }
    void Run()
    {
        if (distance < 50)
        {
            // Set on every frame while within 50 units, not only once.
            Eanim.SetTrigger("Run");
            GetComponent<NavMeshAgent>().speed = 8;
        }
    }

    void EnemyAttack()
    {
        if (distance < 7 && EnemyHealth >0 && Megatron.activeInHierarchy)
        {

            transform.LookAt(Megatron.transform);
            Eanim.SetTrigger("EnemyPunch");
            GetComponent<NavMeshAgent>().enabled = false;
        }
        else
        {
            // Keeps a dead enemy stopped; a living one resumes pursuit when out of punch range.
            GetComponent<NavMeshAgent>().enabled = EnemyHealth > 0;
        }
    }

    void EnemyAttackC()
    {
        if (distanceC < 10 && EnemyHealth> 0 && Car.activeInHierarchy)
        {

            transform.LookAt(Car.transform);
            // Unlike the punch, this attack leaves the NavMeshAgent running.
            Eanim.Play("EKick");
        }
        
    }

    void EnemyAttackB()
    {
    }
    public void DieEnemy(float amount, Vector3 hitPoint)
    {
        
        EnemyHealth -= amount;
        
        // Turning the colliders off ends further trigger and collision hits, so the score is added
        // once.
        if (EnemyHealth <= 0.0f)
        {
            Eanim.SetTrigger("Death");
            GetComponent<NavMeshAgent>().enabled = false;
            GetComponent<Roaming>().enabled = false;
            GetComponent<Collider>().enabled = false;
            surrender.SetActive(false);
            GetComponent<bl_MiniMapItem>().DestroyItem(immediate);
            col.enabled = false;
            ScoreManager.score += scoreValue;
        }
    }
    
}

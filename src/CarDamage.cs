/*
 * Tracks the car's health, which starts at 1. A trigger tagged "EFoot" knocks the car up and along
 * target's forward and also damages it, and a "Bullet" trigger only damages it. TakeDamage lowers
 * both the stored health and the bar's fill. At zero it plays the sound and particles, hides the
 * controls, and three seconds later shows an interstitial ad, freezes time and shows the lose
 * screen.
 */
using UnityEngine.UI;
using UnityEngine;
using DialogueEditor;

public class CarDamage : MonoBehaviour {

    public AudioSource audi;

    public GameObject Youlose;

    public GameObject Controls;

    public Image HealthBar;

    private Vector3 hitpoint;

    private float startingHealth = 1f;

    private float currentHealth;

    private float attackDamage = 0.1f;

    private Rigidbody rigi;

    public float forward = 100000f;
    public float up = 200000f;
    public Transform target;
    public float TechnicalThrowTime = 2f;
    EnemyScript enemy;
    public Megatron2AnimationStates robo;
    public EnemyAnimationScript enem;
    Animator roboAnim;

    bool damaged = false;

    ParticleSystem par;

    void Awake()
    {

        currentHealth = startingHealth;

    }
    // Use this for initialization
    void Start()
    {
        rigi = GetComponent<Rigidbody>();
        par = GetComponent<ParticleSystem>();
        audi = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "EFoot")
        {
            rigi.AddForce(Vector3.up * up);
            rigi.AddForce(target.forward * forward);
            TakeDamage(0.02f, hitpoint);
        }

        if (col.gameObject.tag == "Bullet")
        {
            TakeDamage(0.02f, hitpoint);
        }


    }
   public void TakeDamage(float amount, Vector3 hitpoint)
    {
        damaged = true;

        currentHealth -= amount;
        // Starting health is 1, so the fill and the health drop by the same amount: each 0.02 hit
        // lowers both by 0.02.
        HealthBar.fillAmount -= amount;

        if (currentHealth <= 0f)
        {
            audi.Play();
            par.Play();
            Controls.SetActive(false);
            Invoke("StopTime", 3);
        }




    }

    void StopTime()
    {

        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        // A timeScale of 0 halts scaled time and physics steps, which pauses play behind the lose
        // screen.
        Time.timeScale = 0;
        Youlose.SetActive(true);
    }

}

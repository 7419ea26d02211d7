/*
 * Drives the player character. Each physics step reads the on-screen joystick axes, feeds the
 * vertical axis to two animators, and pushes the rigidbody by both axes; keys trigger transforming
 * and jumping. Health starts at startingHealth and falls on an "EPunch" trigger or a "Bullet"
 * collision. The first time it reaches zero, it plays the death animations and hides the controls,
 * and three seconds later it shows an ad and the lose screen and freezes time. "Water" and
 * "Ground" triggers start and stop the attached particle system.
 */
using UnityEngine;
using UnityEngine.UI;
using DialogueEditor;

public class CharacterScript : MonoBehaviour {

    public float h;
    public float v;
    public float startingHealth = 100f;

    public bool isGrounded;

    public float jumpForce = 1500f;



    private Vector3 hitpoint;
    public Image HealthBar;
    Rigidbody rigi;
    Vector3 moveDirection = Vector3.zero;
    Vector3 forward = Vector3.zero;
    Vector3 right = Vector3.zero;
    Vector3 Movement;
    Animator anim;
    public Megatron2AnimationStates currentState;
    public float currentHealth;
    public Slider healthSlider;
    public Animator EnemyAnimator;
    public EnemyAnimationScript enemy;
    EnemyScript enemyScript;
    public GameObject en;
    bool damaged;
    bool isDead;
    AudioSource audi;
    public float var;
    public float har;
    private float attackDamage = 0.1f;
    Vector3 lastPosition = Vector3.zero;
    Vector3 moveDirection1 = Vector3.zero;
    public GameObject Water;
    ParticleSystem par;
    public GameObject leg;

    public Animator hulkAnim;

    public Collider Child;

    public Collision child2;

    public AudioSource WalkkingSOund;

    public GameObject Controls;

    public GameObject YouLose;

    public float speed = 3f;
    // Use this for initialization
    void Start () {

        rigi = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();

        // en must hold an Animator, and the EnemyScript is taken from that same GameObject.
        EnemyAnimator = en.GetComponent<Animator>();
        enemyScript = EnemyAnimator.gameObject.GetComponent<EnemyScript>();
        audi = GetComponent<AudioSource>();
        par = GetComponent<ParticleSystem>();

    }

	/// <summary>
	/// Awake runs before any Start, so health is set before other scripts can read it during their
	/// setup.
	/// </summary>
	private void Awake()
	{
        currentHealth = startingHealth;
    }

	// Update is called once per frame
	void Update () {
        har = speed;







    }

	void LateUpdate()
	{
        
	}

	void FixedUpdate()
    {
        

        // These are read in FixedUpdate, so the movement force below is applied once per physics
        // step.
        h = ETCInput.GetAxis("Horizontal");
        v = ETCInput.GetAxis("Vertical");

        hulkAnim.SetFloat("Walk", v);
        // Only the vertical axis drives the animation values, so sideways input moves the body
        // without changing the animations.
        anim.SetFloat("Speed", v);
        anim.SetFloat("SpeedN", v);


        move(h, v);
        if (Input.GetKey("x"))
        {
            anim.Play("Transform");
        }
        if(Input.GetKey("c"))
        {
            Debug.Log("Jumping");
            JumpForce();
        }
        if(Input.GetKeyDown(KeyCode.Space))
        {
            anim.SetBool("Jump", true);
            rigi.AddForce(transform.up * jumpForce);
        }
       

    }

    public void jump()
    {
        hulkAnim.Play("jump");
    }

    public void JumpForce()
    {
        moveDirection1.y = jumpForce;
    }

    public void KickAttack()
    {
        hulkAnim.Play("kick");
        anim.Play("Kick");
    }

    public void PunchAttack()
    {
        anim.Play("Punch");
        hulkAnim.Play("Punch");
    }

    /// <summary>
    /// The force scales with step time and speed: with a speed of 3 and a 0.02 s step, full forward
    /// input gives a force of 0.06 along z.
    /// </summary>
    void move(float h, float v)
    {
        Movement.Set(h, 0f, v);
        Movement = Movement * Time.deltaTime * speed;
        rigi.AddForce(Movement);

    }

    void Animating(float h, float v)
    {
        anim.SetFloat("Speed", v);
    }

    

    /// <summary>
    /// For example, a 0.1 hit at full health leaves 99.9 and lowers the fill by 0.001.
    /// </summary>
    public void TakeDamage(float amount, Vector3 hitpoint)
    {
        damaged = true;

        currentHealth -= amount;
        // The bar drops by the share of the starting health that the hit takes.
        HealthBar.fillAmount -= amount / startingHealth;

        // isDead lets the death sequence run only once, while later hits still lower health and
        // the bar.
        if (currentHealth <= 0f && !isDead)
        {
            isDead = true;
            hulkAnim.Play("death");
            anim.Play("Death");
            Controls.SetActive(false);
            Invoke("Wait", 3);
           
        }


    }
    void Wait()
    {
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        YouLose.SetActive(true);
        // A timeScale of 0 stops FixedUpdate and scaled time, which freezes movement behind the
        // lose screen.
        Time.timeScale = 0;
    }

    private void OnTriggerEnter(Collider col)
    {
        // An enemy punch plays the hit reactions and the sound before applying attackDamage.
        if (col.gameObject.tag == "EPunch")
        {
            hulkAnim.Play("hit impact");
            anim.Play("HitReaction");
            audi.Play();
            TakeDamage(attackDamage, hitpoint);
        }

        if(col.gameObject.tag == "Water")
        {
            par.Play();
        }

        if(col.gameObject.tag == "Ground")
        {
            par.Stop();
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        // Bullets arrive here as physical collisions rather than triggers and deal the same
        // attackDamage.
        if (col.gameObject.tag == "Bullet")
        {
           
            TakeDamage(attackDamage, hitpoint);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tron's health: hits take it and the HealthBar down, and at zero he dies and the level is lost.
/// </summary>
public class TronCharacterScript : MonoBehaviour {

    public TronAnimationStates currentState;
    public float startingHealth = 100f;
    public float currentHealth;
    public Image HealthBar;
    public GameObject Controls;
    public GameObject YouLose;
    Animator anim;
    bool isDead;

    void Awake()
    {
        currentHealth = startingHealth;
    }

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void TakeDamage(float amount, Vector3 hitpoint)
    {
        currentHealth -= amount;
        HealthBar.fillAmount -= amount / startingHealth;

        if (currentHealth <= 0f && !isDead)
        {
            isDead = true;
            anim.Play("Death");
            Controls.SetActive(false);
            // Waiting 3 seconds lets the death animation play before the ad is shown and time is
            // frozen.
            Invoke("Wait", 3);
        }
    }

    void Wait()
    {
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        YouLose.SetActive(true);
        Time.timeScale = 0;
    }
}

/*
 * Keeps the car's health out of 100 and shows it on the bar as a fraction. CarDamage sets the fill
 * directly from that ratio, and at zero or below it plays particles and shows the lose screen.
 */
using UnityEngine.UI;
using UnityEngine;

public class CarScript : MonoBehaviour {

    private float cur_health;
    private float passingHealth;
    private float health = 100;
    public Image HealthBar;
    ParticleSystem par;
    public GameObject youLose;
	// Use this for initialization
	void Start () {
        cur_health = health;
        par = GetComponent<ParticleSystem>();

    }

    // Update is called once per frame
    void Update () {
		
	}
    public void CarDamage(float amount, Vector3 hitpoint)
    {
       
        cur_health -= amount;
        // For example, 25 damage from full leaves 75, and 75 / 100 gives a fill of 0.75.
        float mHealth = cur_health / health;
        Debug.Log(mHealth);
        if (mHealth <= 0f)
        {
            par.Play();
            youLose.SetActive(true);
        }
        HealthBarControl(mHealth);
    }

    public void HealthBarControl(float myHealth)
    {
        HealthBar.fillAmount = myHealth;
    }
}

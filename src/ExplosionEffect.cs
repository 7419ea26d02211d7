using UnityEngine;

public class ExplosionEffect : MonoBehaviour {
    private ParticleSystem par;
	// Use this for initialization
	void Start () {
        par = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Any collision plays the effect and then removes the object 0.1 s later. Destroying it also
    /// ends the particles.
    /// </summary>
    void OnCollisionEnter (Collision col)
    {
        par.Play();
        Invoke("destroying", 0.1f);
    }

    void destroying()
    {
        Destroy(this.gameObject);
    }
}

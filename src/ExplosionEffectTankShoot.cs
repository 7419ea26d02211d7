using UnityEngine;

public class ExplosionEffectTankShoot : MonoBehaviour {
    private ParticleSystem par;
	// Use this for initialization
	void Start () {
        par = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter (Collision col)
    {
        // Only hitting the hero sets it off. Other collisions leave the object in place.
        if ( col.gameObject.tag == "Player")
        {
            par.Play();
            Invoke("destroying", 0.1f);
        }
        
    }

    void destroying()
    {
        Destroy(this.gameObject);
    }
}

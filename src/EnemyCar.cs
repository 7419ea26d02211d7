using UnityEngine;

/// <summary>
/// Drives this object's NavMeshAgent toward the hero.
/// </summary>
public class EnemyCar : MonoBehaviour {
    public  GameObject target;
    private float distance;
    // Use this for initialization
    void Start () {
		
	}


    // Update is called once per frame
    void Update () {
        // Looked up every frame so whichever hero was spawned gets followed. A Player-tagged
        // object must exist, or the next line throws.
        target = GameObject.FindGameObjectWithTag("Player");

        if (target.activeInHierarchy)
        {
            GetComponent<NavMeshAgent>().destination = target.transform.position;
        }
    }
}

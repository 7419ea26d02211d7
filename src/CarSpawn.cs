using UnityEngine;

public class CarSpawn : MonoBehaviour {

    public GameObject car;

    public Transform[] spawnPoints;

    public float spawnTime = 3f;

	// Use this for initialization
	void Start () {
        // The first car comes after spawnTime seconds and then one more every spawnTime seconds,
        // with no upper limit.
        InvokeRepeating("Spawn", spawnTime, spawnTime);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void Spawn()
    {
        // The int overload of Random.Range excludes the max value, so the index stays inside the
        // array; an empty array makes the next line throw.
        int spawnPointIndex = Random.Range(0, spawnPoints.Length);
        Instantiate(car, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
    }
}

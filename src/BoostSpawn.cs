/*
 * Drops a boost pickup at a random x between the spawn bounds, drawing each wait anew between
 * minTime and maxTime.
 */
using UnityEngine;

public class BoostSpawn : MonoBehaviour {
    public GameObject boost;
    public float minTime;
    public float maxTime;
    private float timer;
    public float MaxSpawnPosition = 2f;
    public float MinSpawnPosition = -0.1f;

    // Use this for initialization
    void Start() {
        // Float Random.Range includes both ends, so equal min and max give a fixed interval.
        timer = Random.Range(minTime, maxTime);
    }

    // Update is called once per frame
    void Update() {
        timer -= Time.deltaTime;
        if (timer <= 0) {
            Vector3 spawnPosition = new Vector3(Random.Range(MinSpawnPosition, MaxSpawnPosition), transform.position.y, transform.position.z);
            Instantiate(boost, spawnPosition, transform.rotation);
            timer = Random.Range(minTime, maxTime);
        }
    }
}

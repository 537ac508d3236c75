/*
 * Spawns an air prefab on a fixed countdown at a random x between the two spawn bounds, keeping
 * this spawner's y, z and rotation.
 */
using UnityEngine;

public class AirSpawnDown : MonoBehaviour {
    public GameObject[] air;
    private int airnumber;
    public float delaytimer = 500f;
    private float timer;
    public float MaxSpawnPosition = 2f;
    public float MinSpawnPosition = -0.1f;

    void Start() {
        // The first spawn waits a full delay, which is 500 seconds by default.
        timer = delaytimer;
    }

    // Update is called once per frame
    void Update() {
        timer -= Time.deltaTime;
        if (timer <= 0) {
            Vector3 spawnPosition = new Vector3(Random.Range(MinSpawnPosition, MaxSpawnPosition), transform.position.y, transform.position.z);
            airnumber = Random.Range(0, 1);
            Instantiate(air[airnumber], spawnPosition, transform.rotation);
            timer = delaytimer;
        }
    }

}

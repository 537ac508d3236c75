/*
 * Spawns random cars on a countdown whose length comes from the stored difficulty, and removes
 * itself once it reaches z -100 or below.
 */
using UnityEngine;

public class CarSpawnUp : MonoBehaviour {
    public GameObject[] cars;
    private int carnumber;
    public float delayTimer;
    private float timer;
    public float MaxSpawnPosition = 2f;
    public float MinSpawnPosition = -0.1f;

    public float easyTimer = 30f;
    public float mediumTimer = 20f;
    public float hardTimer = 10f;

    void Start() {
        int difficulty = InfoStorage.GetDifficulty();
        // 0 is easy (30 s by default), 1 is medium and 2 is hard (10 s). Any other value falls
        // back to medium.
        switch (difficulty) {
            case 0:
                delayTimer = easyTimer;
                break;
            case 1:
                delayTimer = mediumTimer;
                break;
            case 2:
                delayTimer = hardTimer;
                break;
            default:
                delayTimer = mediumTimer;
                break;
        }
        timer = delayTimer;
    }

    // Update is called once per frame
    void Update() {
        timer -= Time.deltaTime;
        if (timer <= 0) {
            Vector3 spawnPosition = new Vector3(Random.Range(MinSpawnPosition, MaxSpawnPosition), transform.position.y, transform.position.z);
            // Integer Random.Range excludes the upper bound, so this yields 0 to 4 and cars needs
            // at least five entries.
            carnumber = Random.Range(0, 5);
            Instantiate(cars[carnumber], spawnPosition, transform.rotation);
            timer = delayTimer;
            // This is checked only when a spawn fires, so the spawner still places one last car
            // before destroying itself.
            if (transform.position.z <= -100.0f) {
                Destroy(gameObject);
            }
        }
    }
}

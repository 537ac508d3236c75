/*
 * Tracks enemy health from incoming shots, scales a health bar and awards score per hit. On death
 * it sets the AIMoveSCript dead flag and blinks a kill message once.
 */
using UnityEngine;

public class EnemyHealthScript : MonoBehaviour {
    public float health = 50f;
    public float currenthealth;
    public GameObject HealthBar;
    public GameObject boost;
    public int ScorePerHit = 5;

    private bool dead;
    private bool deadOn;
    private bool deadFinish;
    private int deadCount;
    private int blinkCount;
    public GameObject enemyKilledText;

    // Use this for initialization
    void Start() {
        currenthealth = health;
    }

    // Update is called once per frame
    void Update() {
        // deadOn starts false, so the text stays hidden for 31 frames and shows for 31. It then
        // hides for good after the second toggle.
        if (dead && !deadFinish) {
            enemyKilledText.SetActive(deadOn);
            if (deadCount >= 30) {
                deadOn = !deadOn;
                deadCount = 0;
                blinkCount++;
                if (blinkCount >= 2) {
                    deadFinish = true;
                }
            } else {
                deadCount++;
            }

            if (deadFinish) {
                enemyKilledText.SetActive(false);
            }
        }
    }

    void OnTriggerEnter(Collider col) {
        ShotScript damage = col.gameObject.GetComponent<ShotScript>();
        ScoreTracker ScoreT = FindObjectOfType<ScoreTracker>();

        // Score is given for any trigger that enters while alive, before checking that it is a
        // shot. A PlayerRocket counts 20 times, which is 100 with the default 5.
        if (!GetComponent<AIMoveSCript>().dead) {
            if (col.gameObject.name.Contains("PlayerRocket")) {
                ScoreT.ScoreIncrease(ScorePerHit * 20);
            } else {
                ScoreT.ScoreIncrease(ScorePerHit);
            }
        }

        if (damage != null) {
            currenthealth = currenthealth - damage.damage;
            // The bar width is the remaining fraction clamped to 0..1; for example, 20 of 50 gives
            // 0.4.
            float calc_health = currenthealth / health;
            HealthBar.transform.localScale = new Vector3(Mathf.Clamp(calc_health, 0, 1), HealthBar.transform.localScale.y, HealthBar.transform.localScale.z);
            if (currenthealth < 0f) {
                currenthealth = 0f;
            }
            Destroy(col.gameObject);

            if (currenthealth <= 0f && !GetComponent<AIMoveSCript>().dead) {
                GetComponent<AIMoveSCript>().dead = true;
                dead = true;

                // Gives about a one-in-five chance to drop a boost 70 units ahead on world z.
                if (Random.value >= 0.8f) {
                    Vector3 boostPosition = transform.position + new Vector3(0f, 0.5f, 70f);
                    Instantiate(boost, boostPosition, transform.rotation);
                }
            }
        }
    }
}

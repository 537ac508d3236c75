/*
 * Lowers this object's health by each shot's damage and takes score off when the player's shots
 * hit it or the player rams it.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour { 
    public float health = 10f;
    public int ScorePerHit = 1;

    void OnTriggerEnter(Collider col) {
        ShotScript damage = col.gameObject.GetComponent<ShotScript>();
        ScoreTracker ScoreT = FindObjectOfType<ScoreTracker>();

        // Only shots not flagged isEnemy cost score, but every shot still deals damage and is
        // destroyed.
        if (damage != null && !damage.isEnemy && ScoreT != null) {
            ScoreT.ScoreDecrease(ScorePerHit);
        }

        if (damage != null) {
            health = health - damage.damage;
            Destroy(col.gameObject);
        }

    }

    void OnCollisionEnter(Collision col) {
        PlayerScript player = col.gameObject.GetComponent<PlayerScript>();
        ScoreTracker ScoreT = FindObjectOfType<ScoreTracker>();

        if (player != null) {
            if (ScoreT != null) {
                ScoreT.ScoreDecrease(ScorePerHit * 10);
            }
        }

    }
}

/*
 * Lowers health by the damage of each enemy shot whose trigger meets the player's collider, and
 * destroys that shot.
 */
using UnityEngine;

public class PlayerHealthScript : MonoBehaviour {
    public float health = 100f;

    void OnTriggerEnter(Collider col) {
        ShotScript damage = col.gameObject.GetComponent<ShotScript>();

        // Only enemy shots hurt the player.
        if (damage != null && damage.isEnemy) {
            health = health - damage.damage;
            Destroy(col.gameObject);
        }
    }
}

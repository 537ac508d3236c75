/*
 * Turns a falling shot into a ground explosion with a widened trigger, then stops it and removes
 * it shortly after.
 */
using UnityEngine;

public class HelicopterShotScript : MonoBehaviour {
    private bool exploded = false;
    public GameObject explosion;

    void Update() {
        if (!exploded) {
            if (transform.position.y <= 0.0f) {
                exploded = true;
                Vector3 explosionPosition = new Vector3(transform.position.x, 0, transform.position.z);
                Instantiate(explosion, explosionPosition, explosion.transform.rotation);
                SphereCollider trigger = transform.GetComponent<SphereCollider>();
                trigger.radius = 6.0f;
                // Returning keeps the 6-unit trigger in place for at least one more frame before
                // the shot is halted and destroyed 0.2 seconds later.
                return;
            }
        }

        if (exploded) {
            ShotScript shot = GetComponent<ShotScript>();
            shot.speed = new Vector3(0f, 0f, 0f);
            Destroy(gameObject, 0.2f);
        }
    }
}

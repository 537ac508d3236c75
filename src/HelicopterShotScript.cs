using UnityEngine;

public class HelicopterShotScript : MonoBehaviour {
    private bool exploded = false;
    public GameObject explosion;

    void Update() {
        if (!exploded) {
            // Triggers once at y <= 0: spawns the explosion at ground level and widens the trigger
            // radius to 6 so nearby objects get hit.
            if (transform.position.y <= 0.0f) {
                exploded = true;
                Vector3 expositionY = new Vector3(transform.position.x, 0, transform.position.z);
                GameObject munggaus = (GameObject)Instantiate(explosion, expositionY, explosion.transform.rotation);
                SphereCollider tahtay = transform.GetComponent<SphereCollider>();
                tahtay.radius = 6.0f;
                return;
            }
        }

        // From the next frame, movement speed is zeroed and the object is removed after 0.2
        // seconds.
        if (exploded) {
            ShotScript liike = GetComponent<ShotScript>();
            liike.speed = new Vector3(0f, 0f, 0f);
            Destroy(gameObject, 0.2f);
        }
    }
}

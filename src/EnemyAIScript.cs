/*
 * Makes an enemy vehicle fire twin shots, reading speed, dead and avoiding from the AIMoveSCript
 * on the same object. Each Update fires forward when the player is in a box ahead. Otherwise, when
 * the player is within 40 units on z, it may fire backward. Both directions share one fire-rate
 * tick and one magazine.
 */
using UnityEngine;


public class EnemyAIScript : MonoBehaviour {

    private AIMoveSCript movement;
    public Transform player;
    private int bulletTick;
    /// <summary>
    /// Counted in Update calls, not seconds. A volley fires when bulletTick equals this, so the
    /// default 2 fires on every third eligible call.
    /// </summary>
    public int bulletTimer = 2;
    private int bulletsFired;
    /// <summary>
    /// A reload starts once bulletsFired exceeds this, so the default 5 allows six volleys of two
    /// shots.
    /// </summary>
    public int ammoSize = 5;
    private int reloadingTime;
    private bool reloading = false;
    public Rigidbody bullet;
    private float backwardsTimerTick;
    private float backwardsTimer = 60;
    private bool backwardsShot = false;
    private float lowspeed;

    // Use this for initialization
    void Start() {
        movement = GetComponent<AIMoveSCript>();
        lowspeed = movement.speed;

        // Marks the prefab's own ShotScript as enemy fire; each clone is marked again after it
        // spawns.
        ShotScript script = bullet.GetComponent<ShotScript>();
        script.isEnemy = true;
    }

    // Update is called once per frame
    void Update() {
        // The half extents give a 3 x 2.6 x 16 box centred 20 along world z and 3 up. Its centre
        // ignores the heading, though the box turns with it. At heading 0 it spans z+12 to z+28.
        Vector3 boxPosition = new Vector3(transform.position.x, transform.position.y + 3.0f, transform.position.z + 20.00f);
        Vector3 boxSize = new Vector3(1.5f, 1.3f, 8f);
        Collider[] colls = Physics.OverlapBox(boxPosition, boxSize, transform.rotation);

        //Tarkastetaan onko ajoneuvoa edessä

        if (colls.Length > 0 && !GetComponent<AIMoveSCript>().avoiding) {
            // Only the first overlapping collider is checked, so another collider listed ahead of
            // the player blocks forward fire that frame.
            if (colls[0].GetComponent<PlayerScript>() != null && !movement.dead) {
                shootForwards();
            }
        } else if (!movement.avoiding && !movement.dead && playerNear()) {

            // Every 61 eligible calls the tick resets, and a 50/50 roll turns backward fire on or
            // off until the next roll.
            if (backwardsTimerTick >= backwardsTimer) {
                backwardsTimerTick = 0.0f;
                if (Random.value >= 0.50f) {
                    backwardsShot = false;
                } else {
                    backwardsShot = true;
                }

            } else {
                backwardsTimerTick++;
            }

            if (backwardsShot) {
                shootBackwards();
            }
        }

        
        // A reload lasts 61 Update calls: 60 increments, then the call that clears it.
        if (reloading && reloadingTime >= 60) {
            reloadingTime = 0;
            reloading = false;
        } else if (reloading) {
            reloadingTime++;
        }

        if (playerNear() && !movement.dead) {
            // Holds the enemy just under the player's speed while the player is near. For example,
            // player speed 20 gives 19, or 14 while boosting with boostSpeed 5.
            movement.speed = player.GetComponent<PlayerScript>().boost ? player.GetComponent<PlayerScript>().speed - 1.0f - player.GetComponent<PlayerScript>().boostSpeed : player.GetComponent<PlayerScript>().speed - 1.0f;
        }

    }

    private bool playerNear() {
        if (player != null) {
            return Mathf.Abs(player.transform.position.z - transform.position.z) <= 40.0f;
        } else {
            return false;
        }
    }

    private void shootForwards() {
        // Between volleys, and during a reload, the tick cycles from 0 up to bulletTimer and
        // wraps. Fire resumes at the next match after the reload ends.
        if (bulletTick == bulletTimer && !reloading) {

            // Two muzzles sit 3 units ahead along the heading and 0.4 to either side. At heading 0
            // they are at x-0.4 and x+0.4, z+3, 0.4 up.
            Vector3 bulletSpawn = new Vector3(transform.position.x + 3.0f * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y) - 0.4f * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y), transform.position.y + 0.4f, transform.position.z + 3.0f * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y) + 0.4f * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y));
            UnityEngine.Rigidbody bulletClone1;

            bulletClone1 = (UnityEngine.Rigidbody)Instantiate(bullet, bulletSpawn, transform.rotation);
            ShotScript script = bulletClone1.gameObject.GetComponent<ShotScript>();
            script.isEnemy = true;

            Vector3 bulletSpawn2 = new Vector3(transform.position.x + 3.0f * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y) + 0.4f * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y), transform.position.y + 0.4f, transform.position.z + 3.0f * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y) - 0.4f * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y));
            UnityEngine.Rigidbody bulletClone2;

            bulletClone2 = (UnityEngine.Rigidbody)Instantiate(bullet, bulletSpawn2, transform.rotation);
            ShotScript script1 = bulletClone2.gameObject.GetComponent<ShotScript>();
            script1.isEnemy = true;

            bulletTick = 0;

            bulletsFired++;
            if (bulletsFired > ammoSize) {
                reloading = true;
                bulletsFired = 0;
            }
        } else {
            bulletTick++;
            if (bulletTick > bulletTimer) {
                bulletTick = 0;
            }
        }
    }

    private void shootBackwards() {

        if (bulletTick == bulletTimer && !reloading) {

            // Same twin layout, but 4 units behind the vehicle, and each shot's ShotScript
            // direction.z is set to -1.
            Vector3 bulletSpawn1 = new Vector3(transform.position.x - 4.0f * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y) - 0.4f * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y), transform.position.y + 0.4f, transform.position.z - 4.0f * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y) + 0.4f * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y));
            Rigidbody bulletClone1;

            bulletClone1 = (UnityEngine.Rigidbody)Instantiate(bullet, bulletSpawn1, transform.rotation);
            ShotScript script = bulletClone1.GetComponent<ShotScript>();
            script.direction.z = -1f;
            script.isEnemy = true;

            Vector3 bulletSpawn2 = new Vector3(transform.position.x - 4.0f * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y) + 0.4f * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y), transform.position.y + 0.4f, transform.position.z - 4.0f * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y) - 0.4f * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y));
            UnityEngine.Rigidbody bulletClone2;

            bulletClone2 = (UnityEngine.Rigidbody)Instantiate(bullet, bulletSpawn2, transform.rotation);
            ShotScript script1 = bulletClone2.GetComponent<ShotScript>();
            script1.direction.z = -1f;
            script1.isEnemy = true;

            bulletTick = 0;

            bulletsFired++;
            if (bulletsFired > ammoSize) {
                reloading = true;
                bulletsFired = 0;
            }
        } else {
            bulletTick++;
            if (bulletTick > bulletTimer) {
                bulletTick = 0;
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Moves a vehicle along its heading each physics step, swerves around a vehicle detected ahead,
/// and coasts to a stop after death.
/// </summary>
public class AIMoveSCript : MonoBehaviour {
    public float speed;
    public Vector3 rotationSpeed;
    public float moveX;
    public float moveZ;

    private Rigidbody body;
    public GameObject smoke;
    public GameObject Explosion;

    public bool avoiding;
    public float avoidAngle;

    private Quaternion preAvoidDir;
    private Vector3 preAvoidDirDeg;
    private GameObject vAvoiding;
    private float currentAngle;

    public bool dead;
    private bool smokeInitialized;


    void Start() {
        body = transform.GetComponent<Rigidbody>();
        avoidAngle = transform.eulerAngles.y;
    }

    void FixedUpdate() {
        // OverlapBox takes half extents, so this is a 3.6 x 3.2 x 20 box centred 5 units ahead
        // along the heading and 2 up. At heading 0 the centre is at z + 5. It reaches back over
        // this vehicle, so its own colliders are left out.
        Vector3 boxPosition = new Vector3(transform.position.x + 5.0f * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y), transform.position.y + 2.0f, transform.position.z + 5.0f * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y));
        Vector3 boxSize = new Vector3(1.8f, 1.6f, 10.0f);
        Collider[] colls = System.Array.FindAll(Physics.OverlapBox(boxPosition, boxSize, transform.rotation), c => c.gameObject != gameObject);
        

        if (colls.Length > 0  && !avoiding ) {
            // Only the first collider found is checked. Vehicles with EnemyAIScript never swerve
            // around the player.
            if (colls[0].GetComponent<AIMoveSCript>() != null || (colls[0].GetComponent<PlayerScript>() != null && GetComponent<EnemyAIScript>() == null)) {
                // The heading before the swerve is kept so it can be restored once the road ahead
                // is clear.
                preAvoidDir = transform.rotation;
                preAvoidDirDeg = transform.eulerAngles;
                    vAvoiding = colls[0].gameObject;


                avoidVehicle(colls[0]);
                avoiding = true;
            }
        } else if (avoiding) {
            // This box is placed 20 units ahead along the saved heading. Avoidance ends only when
            // the avoided vehicle is no longer inside it.
            Vector3 boxPosition2 = new Vector3(transform.position.x + 20.0f * Mathf.Sin(Mathf.Deg2Rad * preAvoidDirDeg.y), transform.position.y + 2.0f, transform.position.z + 20.0f * Mathf.Cos(Mathf.Deg2Rad * preAvoidDirDeg.y));
            Vector3 boxSize2 = new Vector3(1.8f, 1.6f, 10.0f);
            Collider[] colls2 = Physics.OverlapBox(boxPosition2, boxSize2, preAvoidDir);
            bool clearAhead = true;
            for (int i = 0; i < colls2.Length; ++i) {
                if (colls2[i].gameObject.GetInstanceID() == vAvoiding.GetInstanceID()) {
                    clearAhead = false;
                }
            }
            if (clearAhead) {
                avoiding = false;
                avoidAngle = preAvoidDirDeg.y;
            }
        }

        // Smoke is spawned once. Speed then drops by 0.05 per step, snaps to 0 below 0.1, and X/Z
        // rotation is frozen.
        if (dead) {
            if (!smokeInitialized) {
                smokeInitialized = true;
                GameObject smokeClone = (GameObject)Instantiate(smoke, transform.position, smoke.transform.rotation);
                FollowScript SmokeScript = smokeClone.GetComponent<FollowScript>();
                SmokeScript.target = transform;
            }

            speed = speed - Mathf.Sign(speed) * 0.05f;

            if (Mathf.Abs(speed) <= 0.1) {
                speed = 0;
                body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            }
        }

        moveZ = speed * Mathf.Cos(Mathf.Deg2Rad * transform.eulerAngles.y) * Time.deltaTime;
        moveX = speed * Mathf.Sin(Mathf.Deg2Rad * transform.eulerAngles.y) * Time.deltaTime;

        Rigidbody rb = GetComponent<Rigidbody>();

        rb.velocity = rb.velocity + new Vector3(moveX * 2f, 0.0f, moveZ * 2f);
        if (rb.velocity.magnitude > speed) {
            rb.velocity = rb.velocity.normalized * speed;
        }

        //Hidastetaan tulosta kunnes se pysähtyy.
        if (moveX == 0.0f && moveZ == 0.0f) {
            rb.velocity = rb.velocity - rb.velocity.normalized * 0.5f;
        }
        if (rb.velocity.magnitude < 0.1f) {
            rb.velocity = Vector3.zero;
        }

        // Dead vehicles stop steering. Live ones turn at most 20 degrees per second toward
        // avoidAngle.
        if (!dead) {
            currentAngle = avoidAngle;
            rb.MoveRotation(Quaternion.RotateTowards(rb.rotation, Quaternion.Euler(new Vector3(0, currentAngle, 0)), Time.deltaTime * 20));
        }
    }

    /// <summary>
    /// Rotates the other vehicle's offset from us by our heading, then aims 15 units to the side
    /// away from it, relative to our heading. The +1 makes the two offsets 16 and -14. Example at
    /// heading 0: other 1 unit to the right and 10 ahead gives atan2(-14, 10), about -54.5 degrees.
    /// Dead ahead, Sign(-0) is 1, so it swerves with offset 16.
    /// </summary>
    private void avoidVehicle(Collider vehicle) {
        Vector3 other = vehicle.transform.position - transform.position;

        float angle = transform.eulerAngles.y * Mathf.Deg2Rad;

        float oldX = other.x;
        float oldZ = other.z;
        other.x = oldX * Mathf.Cos(angle) - oldZ * Mathf.Sin(angle);
        other.z = oldX * Mathf.Sin(angle) + oldZ * Mathf.Cos(angle);

        float diffZ = other.z;
        int sign = (int)Mathf.Sign(-other.x);

        float z = sign * 15.0f + 1;

        avoidAngle = transform.eulerAngles.y + Mathf.Rad2Deg * Mathf.Atan2(z, diffZ);
    }

}

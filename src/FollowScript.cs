/*
 * Moves this object each frame to the target's x and z plus offsets, leaving z alone when
 * dontFollowZ is set.
 */
using UnityEngine;

public class FollowScript : MonoBehaviour {
    public Transform target;
    public float addX;
    public float addY;
    public float addZ = 5f;
    public bool dontFollowZ;

    // Update is called once per frame
    void Update() {
        if (dontFollowZ) {
            // y adds addY to this object's own y, so a nonzero addY climbs every frame.
            this.transform.position = new Vector3(target.transform.position.x + addX, transform.position.y + addY, transform.position.z);
        } else {
            this.transform.position = new Vector3(target.transform.position.x + addX, transform.position.y + addY, target.transform.position.z + addZ);
        }
        
    }
}

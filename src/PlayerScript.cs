using UnityEngine;

/// <summary>
/// The player's car drives forward along its heading at speed, plus boostSpeed while boost is set.
/// </summary>
public class PlayerScript : MonoBehaviour {
    public float speed = 20f;
    public float boostSpeed = 5f;
    public bool boost;

    void FixedUpdate() {
        float forward = boost ? speed + boostSpeed : speed;
        GetComponent<Rigidbody>().velocity = transform.rotation * new Vector3(0f, 0f, forward);
    }
}

using UnityEngine;

/// <summary>
/// A shot or bomb: each frame it moves by speed times direction, component by component, along its
/// own rotation.
/// </summary>
public class ShotScript : MonoBehaviour {
    public float damage = 1f;
    public bool isEnemy;
    public Vector3 speed = new Vector3(10f, 10f, 10f);
    public Vector3 direction = new Vector3(0f, 0f, 1f);

    // Update is called once per frame
    void Update() {
        Vector3 movement = new Vector3(speed.x * direction.x, speed.y * direction.y, speed.z * direction.z);
        transform.position = transform.position + transform.rotation * movement * Time.deltaTime;
    }
}

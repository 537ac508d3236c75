/*
 * Steers a NavMeshAgent each frame toward the object tagged NAVObjectUp while this unit and the
 * player both have health. Awake finds both by tag, so those tags must exist in the scene.
 */
using UnityEngine;

public class AIMovement : MonoBehaviour
{
    private Transform NAVObject;
    private Transform player;

    private PlayerHealthScript playerHealth;
    private HealthScript health;
    private UnityEngine.NavMeshAgent nav;

    void Awake ()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        NAVObject = GameObject.FindGameObjectWithTag("NAVObjectUp").transform;
        playerHealth = player.GetComponent<PlayerHealthScript>();
        health = GetComponent<HealthScript>();
        nav = GetComponent<UnityEngine.NavMeshAgent>();
    }


    void Update ()
    {
        // At zero or less on either side, the agent is disabled instead.
        if (health.health > 0 && playerHealth.health > 0)
        {
            nav.enabled = true;
            nav.SetDestination(NAVObject.position);
        }
        else
        {
            nav.enabled = false;
        }
    }
}

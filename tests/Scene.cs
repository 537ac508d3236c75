/*
 * Gives every test a fresh world. The constructor, which xUnit runs once per test, resets the
 * engine, clears saved preferences and seeds Random with 4 so that random times and coin flips
 * repeat. The helpers build cars, players and shots with the components the game scripts look for,
 * and Run advances time in whole steps. The world is shared static state, so test parallelization
 * is turned off for the assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and empty PlayerPrefs, and builds what it needs as a scene
/// would.
/// </summary>
public abstract class Scene {
    protected Scene() {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(4);
    }

    /// <summary>
    /// Steps round(seconds / deltaTime) times. The +0.5 rounds to the nearest whole step, so float
    /// error in the division, such as a quotient that should be 3 coming out just under it, does
    /// not drop a frame.
    /// </summary>
    protected static void Run(float seconds) {
        for (int i = 0; i < (int)(seconds / Time.deltaTime + 0.5f); i++) {
            Engine.Step();
        }
    }

    protected static GameObject Make(string name, float x, float y, float z) {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// A car with a low collider, under the box it looks ahead with.
    /// </summary>
    protected static AIMoveSCript Car(string name, float x, float y, float z, float speed) {
        GameObject car = Make(name, x, y, z);
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 0.5f, 4f);
        car.AddComponent<Rigidbody>();
        AIMoveSCript move = car.AddComponent<AIMoveSCript>();
        move.speed = speed;
        return move;
    }

    /// <summary>
    /// Creates a player at (0, 0, z), tagged Player, with a tall 2x4x4 collider, a rigidbody and
    /// health, driving at the given speed.
    /// </summary>
    protected static PlayerScript Player(float z, float speed) {
        GameObject player = Make("Player", 0f, 0f, z);
        player.tag = "Player";
        player.AddComponent<BoxCollider>().size = new Vector3(2f, 4f, 4f);
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerHealthScript>();
        PlayerScript script = player.AddComponent<PlayerScript>();
        script.speed = speed;
        return script;
    }

    /// <summary>
    /// Creates a trigger-sphere shot with zero speed, so it stays where it is placed and hits
    /// whatever it overlaps.
    /// </summary>
    protected static ShotScript Shot(string name, float x, float y, float z, float damage, bool isEnemy) {
        GameObject shot = Make(name, x, y, z);
        shot.AddComponent<SphereCollider>().isTrigger = true;
        ShotScript script = shot.AddComponent<ShotScript>();
        script.damage = damage;
        script.isEnemy = isEnemy;
        script.speed = Vector3.zero;
        return script;
    }

    /// <summary>
    /// Counts active objects by exact name; clones carry the "(Clone)" suffix that Instantiate
    /// adds.
    /// </summary>
    protected static int Count(string name) {
        return Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
    }
}

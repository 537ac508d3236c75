/*
 * Builds the highway level in code, object by object, with each inspector field set by hand. It
 * steps the engine once so the scripts on active objects run Awake and Start, then runs 3000 more
 * frames of 0.02 s and prints a status line every 500 frames. Last it calls the two ad scripts,
 * drops every object that DontDestroyOnLoad did not keep, adds the game-over text and steps once
 * more to print it. The static helpers only create objects and set fields, apart from Named, which
 * counts them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the highway level as its scene would, with the inspector values a
/// scene would give, runs it for 60 seconds, then shows the game-over screen.
/// </summary>
public static class Program {
    static void Main() {
        // Menu objects.
        InfoStorage storage = Make("InfoStorage", 0, 0, 0).AddComponent<InfoStorage>();
        storage.continueButton = Make("ContinueButton", 0, 0, 0);
        AdManager adManager = Make("AdManager", 0, 0, 0).AddComponent<AdManager>();
        Adscript adscript = Make("Adscript", 0, 0, 0).AddComponent<Adscript>();

        // The player's car, tagged Player, and the camera that follows it.
        GameObject player = Make("Player", 0, 0, 0);
        player.tag = "Player";
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        // With speed 20 and nothing else moving it, the car covers 20 × 0.02 = 0.4 units of z a
        // frame, so z would be 200.4 at the first status line after 501 steps.
        playerScript.speed = 20f;
        playerScript.boostSpeed = 5f;
        PlayerHealthScript playerHealth = player.AddComponent<PlayerHealthScript>();
        player.AddComponent<BoxCollider>().size = new Vector3(2f, 4f, 4f);
        // PlayerScript sets this body's velocity in FixedUpdate, and the engine moves only objects
        // with a body. Without it GetComponent gives null, and every frame prints the exception.
        player.AddComponent<Rigidbody>();
        Follow(Make("Camera", 0, 5, 0), player, -10f);

        ScoreTracker scoreTracker = Make("ScoreTracker", 0, 0, 0).AddComponent<ScoreTracker>();
        Make("ScoreMerge", 0, 0, 0).AddComponent<ScoreMergeBetweenScene>();

        // Nav-mesh cars and the objects they head for.
        Make("NAVUp", 6, 0, 2000).tag = "NAVObjectUp";
        Make("NAVDown", -6, 0, -2000).tag = "NAVObjectDown";
        NavCar("NavCarUp", 6, -30).AddComponent<AIMovement>();
        NavCar("NavCarDown", -6, 400).AddComponent<AIMovementDown>();

        // Prefabs: smoke, boost, enemy bullet, explosion and helicopter bomb.
        GameObject smoke = Prefab("Smoke");
        smoke.AddComponent<FollowScript>().addZ = 0f;
        GameObject boost = Prefab("Boost");
        GameObject bullet = Prefab("EnemyBullet");
        // The enemy's bullet field is filled from this Rigidbody below, so the body must exist
        // first or that field would be null.
        bullet.AddComponent<Rigidbody>();
        Shot(bullet, new Vector3(0f, 0f, 40f), new Vector3(0f, 0f, 1f));
        GameObject explosion = Prefab("Explosion");
        GameObject bomb = Prefab("HelicopterBomb");
        // Speed times direction per axis gives (0, 10 × -1, 0), so the bomb moves 10 units a
        // second along its own negative y, 0.2 a frame. isEnemy lets PlayerHealthScript take
        // damage from it.
        Shot(bomb, new Vector3(0f, 10f, 0f), new Vector3(0f, -1f, 0f)).isEnemy = true;
        bomb.AddComponent<HelicopterShotScript>().explosion = explosion;

        // The enemy car behind the player.
        GameObject enemy = Car(Make("Enemy", 0, 0, -20), 30f, smoke);
        EnemyAIScript enemyAI = enemy.AddComponent<EnemyAIScript>();
        enemyAI.player = player.transform;
        enemyAI.bullet = bullet.GetComponent<Rigidbody>();
        EnemyHealthScript enemyHealth = enemy.AddComponent<EnemyHealthScript>();
        enemyHealth.HealthBar = Make("EnemyHealthBar", 0, 0, 0);
        enemyHealth.boost = boost;
        enemyHealth.enemyKilledText = Make("EnemyKilledText", 0, 0, 0);
        enemyHealth.enemyKilledText.SetActive(false);

        // Spawners ride ahead of the player: oncoming traffic, boosts and helicopter bombs.
        GameObject trafficSpawner = Spawner("CarSpawnUp", 0, 250);
        trafficSpawner.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        CarSpawnUp carSpawn = trafficSpawner.AddComponent<CarSpawnUp>();
        // Traffic1 to Traffic5 get speeds 9 to 13 (8 + i) and all share the smoke prefab.
        carSpawn.cars = Enumerable.Range(1, 5).Select(i => Car(Prefab("Traffic" + i), 8f + i, smoke)).ToArray();
        foreach (GameObject car in carSpawn.cars) {
            car.AddComponent<HealthScript>();
        }
        carSpawn.easyTimer = 6f;
        carSpawn.mediumTimer = 4f;
        carSpawn.hardTimer = 2f;
        BoostSpawn boostSpawn = Spawner("BoostSpawn", 0, 100).AddComponent<BoostSpawn>();
        boostSpawn.boost = boost;
        boostSpawn.minTime = 5f;
        boostSpawn.maxTime = 10f;
        AirSpawnDown airSpawn = Spawner("AirSpawnDown", 15, 60).AddComponent<AirSpawnDown>();
        airSpawn.air = new[] { bomb };
        airSpawn.delaytimer = 7f;
        carSpawn.MinSpawnPosition = -2f;
        boostSpawn.MinSpawnPosition = -2f;
        airSpawn.MinSpawnPosition = -8f;
        airSpawn.MaxSpawnPosition = 8f;

        // This first frame runs Awake and Start before anything is read, so the printed button
        // state is whatever those calls left.
        Engine.Step();
        System.Console.WriteLine("Continue button shown: " + storage.continueButton.activeSelf);
        for (int frame = 1; frame <= 3000; frame++) {
            Engine.Step();
            // Frame 500 is the 501st step, so Time.time is 10.02 and prints as t=10s. Six lines
            // are printed, the last at 60.02 s.
            if (frame % 500 == 0) {
                // The vehicle count covers AIMoveSCript and NavMeshAgent components on active
                // objects only, so the enemy and nav cars count but the inactive traffic prefabs
                // do not.
                System.Console.WriteLine(string.Format("t={0:0}s player z={1:0.0} health={2} enemy speed={3} score={4} vehicles={5} boosts={6} explosions={7}",
                    Time.time, player.transform.position.z, playerHealth.health, enemy.GetComponent<AIMoveSCript>().speed, scoreTracker.score,
                    Object.FindObjectsOfType<AIMoveSCript>().Length + Object.FindObjectsOfType<NavMeshAgent>().Length,
                    Named("Boost(Clone)"), Named("Explosion(Clone)")));
            }
        }

        // As the game-over button would.
        adManager.ShowAd();
        adscript.ShowInterstitial();
        // Removes every object not marked kept. The ScoreMergeBetweenScene object is kept by its
        // Start, and with no ScoreTracker left its Update leaves score2 at the last score it
        // copied.
        Engine.LoadScene();
        GameObject gameOverText = Make("GameOverText", 0, 0, 0);
        gameOverText.AddComponent<Text>();
        gameOverText.AddComponent<GameOver>();
        Engine.Step();
        System.Console.WriteLine(gameOverText.GetComponent<Text>().text);
    }

    static GameObject Make(string name, float x, float y, float z) {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    static GameObject Prefab(string name) {
        GameObject prefab = Make(name, 0, 0, 0);
        // Inactive, so the engine sends its scripts no messages and moves no body, and the find
        // calls skip it. Instantiate's clones start active.
        prefab.SetActive(false);
        return prefab;
    }

    static FollowScript Follow(GameObject follower, GameObject target, float addZ) {
        FollowScript follow = follower.AddComponent<FollowScript>();
        follow.target = target.transform;
        follow.addZ = addZ;
        return follow;
    }

    static GameObject Spawner(string name, float y, float addZ) {
        GameObject spawner = Make(name, 0, y, 0);
        // The target is looked up by tag when this runs, so the player must already exist and be
        // tagged. Otherwise FindGameObjectWithTag gives null and Follow throws on
        // target.transform.
        Follow(spawner, GameObject.FindGameObjectWithTag("Player"), addZ);
        return spawner;
    }

    /// <summary>
    /// A car's collider is low, under the box that cars look ahead with, so traffic swerves only
    /// around the taller player.
    /// </summary>
    static GameObject Car(GameObject car, float speed, GameObject smoke) {
        AIMoveSCript move = car.AddComponent<AIMoveSCript>();
        move.speed = speed;
        move.smoke = smoke;
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 0.5f, 4f);
        car.AddComponent<Rigidbody>();
        return car;
    }

    static GameObject NavCar(string name, float x, float z) {
        GameObject car = Make(name, x, 0, z);
        car.AddComponent<UnityEngine.NavMeshAgent>().speed = 15f;
        car.AddComponent<HealthScript>();
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 0.5f, 4f);
        return car;
    }

    static ShotScript Shot(GameObject shot, Vector3 speed, Vector3 direction) {
        ShotScript script = shot.AddComponent<ShotScript>();
        script.speed = speed;
        script.direction = direction;
        shot.AddComponent<SphereCollider>().isTrigger = true;
        return script;
    }

    static int Named(string name) {
        // Matches exact names over active objects only, so the inactive Boost and Explosion
        // prefabs never count, and only clones carrying the (Clone) suffix do.
        return Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
    }
}

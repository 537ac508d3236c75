/*
 * Exercises car movement: traffic swerving, a wreck coasting and smoking, nav-agent cars tied to
 * their own health and the player's, the player's boost and the follow script's offsets. The
 * swerve tests compare avoidAngle with atan2 values built from the other car's offset, so any
 * change to the avoidance geometry shows up there.
 */
using UnityEngine;
using Xunit;

public class VehicleTests : Scene {
    [Fact]
    public void TrafficSwervesAroundVehicleAheadThenTurnsBack() {
        AIMoveSCript car = Car("Car", 0f, 0f, 0f, 10f);
        // The default low collider is replaced with a tall one. The other car is 1 to the side and
        // 10 ahead, and the expected angle atan2(-14, 10) is about -54.5 degrees.
        car.GetComponent<BoxCollider>().size = new Vector3(2f, 4f, 4f);
        AIMoveSCript other = Car("Other", 1f, 1f, 10f, 0f);
        Engine.Step();
        Assert.True(car.avoiding);
        Assert.Equal(Mathf.Atan2(-14f, 10f) * Mathf.Rad2Deg, car.avoidAngle, 3);

        // Once the obstacle is moved 500 ahead, the car stops avoiding and its angle resets to 0.
        // Within a second it is back to speed 10 and moving along +z.
        other.transform.position = new Vector3(0f, 0f, 500f);
        Engine.Step();
        Assert.False(car.avoiding);
        Assert.Equal(0f, car.avoidAngle);
        Run(1f);
        Assert.Equal(10f, car.GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.True(car.transform.position.z > 5f);
    }

    [Fact]
    public void TrafficOnTheOppositeLaneSwervesAwayFromTheVehicleAheadOfIt() {
        AIMoveSCript car = Car("Car", 0f, 0f, 100f, 0f);
        // Turned to face -z, the car has the other car 10 ahead of it, and the expected angle is
        // 180 plus atan2(16, 10), about 238 degrees.
        car.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        Car("Other", 1f, 1f, 90f, 0f);
        Engine.Step();
        Assert.True(car.avoiding);
        Assert.Equal(180f + Mathf.Atan2(16f, 10f) * Mathf.Rad2Deg, car.avoidAngle, 3);
    }

    [Fact]
    public void OnlyCarsWithoutEnemyAIScriptSwerveForThePlayer() {
        Player(10f, 0f);
        AIMoveSCript car = Car("Car", 0f, 0f, 0f, 0f);
        AIMoveSCript enemy = Car("Enemy", 0.5f, 0f, 0f, 0f);
        // The enemy is given a bullet template for its AI. With the player 10 ahead, only the car
        // without EnemyAIScript swerves.
        Rigidbody bullet = Shot("Bullet", 0f, 0f, 0f, 1f, true).gameObject.AddComponent<Rigidbody>();
        bullet.gameObject.SetActive(false);
        EnemyAIScript enemyAI = enemy.gameObject.AddComponent<EnemyAIScript>();
        enemyAI.bullet = bullet;
        Engine.Step();
        Assert.True(car.avoiding);
        Assert.False(enemy.avoiding);
    }

    [Fact]
    public void WreckSpawnsOneSmokeAndCoastsToAStop() {
        AIMoveSCript car = Car("Car", 0f, 0f, 0f, 1f);
        car.smoke = Make("Smoke", 0f, 3f, 0f);
        car.smoke.AddComponent<FollowScript>().addZ = 0f;
        car.smoke.SetActive(false);
        // A dead car's speed falls from 1 to 0.95 on the first step and reaches 0 within a second.
        // Its rotation is locked on X and Z, and it spawns smoke exactly once.
        car.dead = true;
        Engine.Step();
        Assert.Equal(0.95f, car.speed, 4);
        Run(1f);
        Assert.Equal(0f, car.speed);
        Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, car.GetComponent<Rigidbody>().constraints);
        Assert.Equal(1, Count("Smoke(Clone)"));

        // The smoke tracks the wreck's x and z, here 3 and 7, because addZ is 0.
        car.transform.position = new Vector3(3f, 0f, 7f);
        Engine.Step();
        Vector3 smoke = Object.FindObjectOfType<FollowScript>().transform.position;
        Assert.Equal(3f, smoke.x);
        Assert.Equal(7f, smoke.z);
    }

    [Fact]
    public void NavCarsHeadForTheirTargetsWhileTheyHaveHealth() {
        Player(0f, 0f);
        GameObject upTarget = Make("Up", 10f, 0f, 100f);
        upTarget.tag = "NAVObjectUp";
        Make("Down", -10f, 0f, -100f).tag = "NAVObjectDown";
        // Each nav car moves toward its tagged target and is 9.8 along after one second. The up
        // car stops once its own health is 0, and the down car stops once the player's health is
        // 0.
        Transform up = NavCar(10f).AddComponent<AIMovement>().transform;
        Transform down = NavCar(-10f).AddComponent<AIMovementDown>().transform;
        Run(1f);
        Assert.Equal(9.8f, up.position.z, 3);
        Assert.Equal(-9.8f, down.position.z, 3);

        up.GetComponent<HealthScript>().health = 0f;
        Run(1f);
        Assert.Equal(10f, up.position.z, 3);
        Assert.Equal(-19.8f, down.position.z, 3);

        Object.FindObjectOfType<PlayerHealthScript>().health = 0f;
        Run(1f);
        Assert.Equal(-20f, down.position.z, 3);
    }

    /// <summary>
    /// Creates a nav car at the given x with agent speed 10 and a HealthScript, so setting its
    /// health to 0 halts it.
    /// </summary>
    private static GameObject NavCar(float x) {
        GameObject car = Make("NavCar", x, 0f, 0f);
        car.AddComponent<NavMeshAgent>().speed = 10f;
        car.AddComponent<HealthScript>();
        return car;
    }

    [Fact]
    public void PlayerDrivesAtSpeedPlusBoostSpeedWhileBoosting() {
        PlayerScript player = Player(0f, 20f);
        // Boosting adds boostSpeed to speed: the player covers 20 units in the first second and 25
        // more in the next, ending at 45.
        player.boostSpeed = 5f;
        Run(1f);
        Assert.Equal(20f, player.transform.position.z, 3);
        player.boost = true;
        Run(1f);
        Assert.Equal(45f, player.transform.position.z, 3);
    }

    [Fact]
    public void FollowerTracksTargetXAndZUnlessToldToKeepZ() {
        GameObject target = Make("Target", 3f, 0f, 40f);
        FollowScript follow = Make("Camera", 0f, 5f, 0f).AddComponent<FollowScript>();
        follow.target = target.transform;
        // addX of 1 puts the follower at x 4. Its z of 45 is 5 past the target even though no Z
        // offset is set here, and it keeps its own y of 5.
        follow.addX = 1f;
        FollowScript keepZ = Make("Spawner", 0f, 5f, 7f).AddComponent<FollowScript>();
        keepZ.target = target.transform;
        // dontFollowZ keeps this follower's z at 7, while its x still tracks the target's 3.
        keepZ.dontFollowZ = true;
        Engine.Step();
        Assert.Equal(new[] { 4f, 5f, 45f }, new[] { follow.transform.position.x, follow.transform.position.y, follow.transform.position.z });
        Assert.Equal(new[] { 3f, 5f, 7f }, new[] { keepZ.transform.position.x, keepZ.transform.position.y, keepZ.transform.position.z });
    }
}

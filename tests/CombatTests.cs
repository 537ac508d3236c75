/*
 * Drives enemy shooting, enemy and civilian damage, scoring and bomb explosions by building small
 * worlds with the Scene helpers, stepping them and checking counts, positions and scores. Bullet,
 * smoke, boost and explosion templates are made inactive, so FindObjectsOfType, which skips
 * inactive objects, counts only the clones the scripts spawn. EnemyWithHealth wires the references
 * EnemyHealthScript uses for a kill: smoke, health bar, boost drop and killed text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Scene {
    /// <summary>
    /// Builds an enemy car at the origin, moving at speed 30 and aimed at the given player. Its
    /// bullet is an inactive damage-2 shot moving bulletSpeed along z, which the enemy clones when
    /// it fires.
    /// </summary>
    private static EnemyAIScript Enemy(PlayerScript player, float bulletSpeed) {
        ShotScript bullet = Shot("Bullet", 0f, 0f, 0f, 2f, false);
        bullet.speed = new Vector3(0f, 0f, bulletSpeed);
        bullet.gameObject.AddComponent<Rigidbody>();
        bullet.gameObject.SetActive(false);
        EnemyAIScript enemy = Car("Enemy", 0f, 0f, 0f, 30f).gameObject.AddComponent<EnemyAIScript>();
        enemy.player = player.transform;
        enemy.bullet = bullet.GetComponent<Rigidbody>();
        return enemy;
    }

    private static ShotScript[] Bullets() {
        return Object.FindObjectsOfType<ShotScript>();
    }

    [Fact]
    public void EnemyFiresPairsEveryThirdFrameAndKeepsBelowPlayerSpeed() {
        PlayerScript player = Player(20f, 20f);
        EnemyAIScript enemy = Enemy(player, 0f);
        // Run(0.04f) is treated as two frames, so no bullets exist yet; the next step is the third
        // frame, and it fires a pair.
        Run(0.04f);
        Assert.Empty(Bullets());
        Engine.Step();
        Assert.Equal(2, Bullets().Length);
        Assert.All(Bullets(), bullet => Assert.True(bullet.isEnemy));
        // The pair sits 0.4 to either side of the enemy's x. Rounding to three places absorbs
        // float error before the comparison.
        Assert.Equal(new[] { -0.4f, 0.4f }, Bullets().Select(b => (float)System.Math.Round(b.transform.position.x, 3)).OrderBy(x => x));
        Run(0.06f);
        Assert.Equal(4, Bullets().Length);
        // With the player at speed 20 the enemy is held at 19, and once the player's boost flag is
        // set it drops to 14.
        Assert.Equal(19f, enemy.GetComponent<AIMoveSCript>().speed);
        player.boost = true;
        Engine.Step();
        Assert.Equal(14f, enemy.GetComponent<AIMoveSCript>().speed);
    }

    [Fact]
    public void EnemyReloadsForSixtyOneFramesAfterSixVolleys() {
        Enemy(Player(20f, 20f), 0f);
        // Six volleys of two give 12 bullets. The next 1.24 s adds none while the enemy reloads,
        // and the step after that fires again.
        Run(0.36f);
        Assert.Equal(12, Bullets().Length);
        Run(1.24f);
        Assert.Equal(12, Bullets().Length);
        Engine.Step();
        Assert.Equal(14, Bullets().Length);
    }

    [Fact]
    public void EnemyFiresBackwardsOnlyAfterACoinFlipTurnsItOn() {
        EnemyAIScript enemy = Enemy(Player(-10f, 20f), 0f);
        // The player is moved behind the enemy. Nothing fires in the first 1.2 s, and every later
        // shot points down -z. The fixed seed set in Scene makes the coin flip come out the same
        // on every run.
        enemy.player.position = new Vector3(10f, 0f, -10f);
        Run(1.2f);
        Assert.Empty(Bullets());
        Run(12.2f);
        Assert.NotEmpty(Bullets());
        Assert.All(Bullets(), bullet => Assert.Equal(-1f, bullet.direction.z));
    }

    [Fact]
    public void EnemyShotsCostThePlayerHealth() {
        PlayerScript player = Player(20f, 20f);
        // Bullets travel at 40 along z toward the player 20 units ahead. A health value in the
        // range 0 to 98 after two seconds is what the test takes as having been hit.
        Enemy(player, 40f);
        Run(2f);
        Assert.InRange(player.GetComponent<PlayerHealthScript>().health, 0f, 98f);
    }

    private static EnemyHealthScript EnemyWithHealth() {
        AIMoveSCript car = Car("Enemy", 0f, 0f, 0f, 0f);
        car.smoke = Make("Smoke", 0f, 0f, 0f);
        car.smoke.AddComponent<FollowScript>();
        car.smoke.SetActive(false);
        EnemyHealthScript enemy = car.gameObject.AddComponent<EnemyHealthScript>();
        enemy.HealthBar = Make("HealthBar", 0f, 0f, 0f);
        enemy.boost = Make("Boost", 0f, 0f, 0f);
        enemy.boost.SetActive(false);
        enemy.enemyKilledText = Make("KilledText", 0f, 0f, 0f);
        enemy.enemyKilledText.SetActive(false);
        return enemy;
    }

    [Fact]
    public void EnemyLosesHealthScoresAndBecomesAWreck() {
        ScoreTracker score = Make("Score", 0f, 0f, 0f).AddComponent<ScoreTracker>();
        EnemyHealthScript enemy = EnemyWithHealth();
        // A stationary 15-damage shot on the enemy drops health to 35 and scales the bar to 0.7,
        // which is 35/50. The hit scores 5, and the shot is destroyed.
        Shot("Shot", 0f, 0f, 0f, 15f, false);
        Engine.Step();
        Assert.Equal(35f, enemy.currenthealth);
        Assert.Equal(0.7f, enemy.HealthBar.transform.localScale.x, 4);
        Assert.Equal(5, score.score);
        Assert.Equal(0, Count("Shot"));

        // 40 more damage takes health from 35 to -5, yet the bar scale is 0 rather than negative.
        // The dropped boost clone lands at z 70.
        Shot("Shot", 0f, 0f, 0f, 40f, false);
        Engine.Step();
        Assert.True(enemy.GetComponent<AIMoveSCript>().dead);
        Assert.Equal(0f, enemy.HealthBar.transform.localScale.x);
        Assert.Equal(70f, Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == "Boost(Clone)").position.z);
        // The killed text appears within 0.8 s and is hidden again 1.4 s later.
        Run(0.8f);
        Assert.True(enemy.enemyKilledText.activeSelf);
        Run(1.4f);
        Assert.False(enemy.enemyKilledText.activeSelf);
    }

    [Fact]
    public void RocketScoresHundredAndDeathHappensOnce() {
        ScoreTracker score = Make("Score", 0f, 0f, 0f).AddComponent<ScoreTracker>();
        EnemyWithHealth();
        // A shot named PlayerRocket scores 100 for the kill. Ten further hits on the wreck leave
        // the score unchanged and drop at most one boost, so the death is handled only once.
        Shot("PlayerRocket", 0f, 0f, 0f, 50f, false);
        Engine.Step();
        Assert.Equal(100, score.score);
        for (int i = 0; i < 10; i++) {
            Shot("Shot", 0f, 0f, 0f, 5f, false);
            Engine.Step();
        }
        Assert.Equal(100, score.score);
        Assert.InRange(Count("Boost(Clone)"), 0, 1);
    }

    [Fact]
    public void CivilianLosesHealthAndPlayerLosesScore() {
        ScoreTracker score = Make("Score", 0f, 0f, 0f).AddComponent<ScoreTracker>();
        GameObject car = Make("Car", 0f, 0f, 0f);
        car.AddComponent<BoxCollider>();
        HealthScript health = car.AddComponent<HealthScript>();
        // Hitting a civilian with 3 damage takes its health to 7 and costs the player one point.
        Shot("Shot", 0f, 0f, 0f, 3f, false);
        Engine.Step();
        Assert.Equal(7f, health.health);
        Assert.Equal(-1, score.score);
        Assert.Equal(0, Count("Shot"));

        // An enemy shot still damages the civilian, but it does not change the score.
        Shot("EnemyShot", 0f, 0f, 0f, 3f, true);
        Engine.Step();
        Assert.Equal(4f, health.health);
        Assert.Equal(-1, score.score);

        // A player spawned on top of the car costs another 10 points.
        Player(0f, 0f);
        Engine.Step();
        Assert.Equal(-11, score.score);
    }

    [Fact]
    public void BombExplodesAtGroundLevelAndIsRemovedShortlyAfter() {
        // The explosion template sits at y 5 to show that the clone takes the bomb's x and z with
        // y 0 instead.
        GameObject explosion = Make("Explosion", 0f, 5f, 0f);
        explosion.SetActive(false);
        ShotScript bomb = Shot("Bomb", 2f, 1f, 3f, 4f, true);
        bomb.speed = new Vector3(0f, 10f, 0f);
        bomb.direction = new Vector3(0f, -1f, 0f);
        bomb.gameObject.AddComponent<HelicopterShotScript>().explosion = explosion;
        // After 0.16 s of falling at 10 from y 1, the bomb has reached ground level and its
        // collider has grown to radius 6. It then stops moving and is gone within a further 0.24
        // s.
        Run(0.16f);
        Transform blast = Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == "Explosion(Clone)");
        Assert.Equal(new[] { 2f, 0f, 3f }, new[] { blast.position.x, blast.position.y, blast.position.z });
        Assert.Equal(6f, bomb.GetComponent<SphereCollider>().radius);
        float y = bomb.transform.position.y;
        Run(0.1f);
        Assert.Equal(y, bomb.transform.position.y);
        Run(0.14f);
        Assert.Equal(0, Count("Bomb"));
    }
}

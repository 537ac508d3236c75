/*
 * Checks the timing and placement of the traffic, boost and air spawners. Every template handed to
 * a spawner is inactive, so searches count only the spawned clones.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnerTests : Scene {
    /// <summary>
    /// Places the spawner at the given z with five inactive traffic-car templates.
    /// </summary>
    private static CarSpawnUp TrafficSpawner(float z) {
        CarSpawnUp spawner = Make("CarSpawnUp", 0f, 0f, z).AddComponent<CarSpawnUp>();
        spawner.cars = Enumerable.Range(0, 5).Select(i => Car("Traffic" + i, 0f, 0f, 0f, 0f).gameObject).ToArray();
        foreach (GameObject car in spawner.cars) {
            car.SetActive(false);
        }
        return spawner;
    }

    /// <summary>
    /// Saved difficulties 0, 1 and 2 give intervals of 30, 20 and 10 s, and the out-of-range 7
    /// falls back to 20, like difficulty 1. No car exists 0.1 s before the interval, and exactly
    /// one exists 0.1 s after it, placed between x -0.1 and 2.
    /// </summary>
    [Theory]
    [InlineData(0, 30f)]
    [InlineData(1, 20f)]
    [InlineData(2, 10f)]
    [InlineData(7, 20f)]
    public void TrafficSpawnerIntervalFollowsSavedDifficulty(int difficulty, float interval) {
        PlayerPrefs.SetInt("Difficulty", difficulty);
        TrafficSpawner(0f);
        Run(interval - 0.1f);
        Assert.Empty(Object.FindObjectsOfType<AIMoveSCript>());
        Run(0.2f);
        AIMoveSCript car = Assert.Single(Object.FindObjectsOfType<AIMoveSCript>());
        Assert.StartsWith("Traffic", car.gameObject.name);
        Assert.InRange(car.transform.position.x, -0.1f, 2f);
    }

    [Fact]
    public void TrafficSpawnerRemovesItselfAfterASpawnPastMinus100() {
        // Setting easyTimer to 1 s shortens the first wait. A spawner at z -100 removes itself
        // after that spawn, and no more cars appear over the next 2 s.
        TrafficSpawner(-100f).easyTimer = 1f;
        Run(1.1f);
        Assert.Null(Object.FindObjectOfType<CarSpawnUp>());
        Run(2f);
        Assert.Single(Object.FindObjectsOfType<AIMoveSCript>());
    }

    [Fact]
    public void BoostSpawnerDropsABoostEveryMinToMaxSeconds() {
        BoostSpawn spawner = Make("BoostSpawn", 0f, 1f, 50f).AddComponent<BoostSpawn>();
        spawner.boost = Make("Boost", 0f, 0f, 0f);
        spawner.boost.SetActive(false);
        spawner.minTime = 1f;
        spawner.maxTime = 2f;
        // With a gap of 1 to 2 s, nothing drops in the first second, and 6 s in total allows
        // between 3 and 6 boosts. All of them sit at the spawner's z of 50, within x -0.1 to 2.
        Run(0.98f);
        Assert.Equal(0, Count("Boost(Clone)"));
        Run(5.02f);
        Assert.InRange(Count("Boost(Clone)"), 3, 6);
        Assert.All(Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == "Boost(Clone)"), boost => {
            Assert.InRange(boost.position.x, -0.1f, 2f);
            Assert.Equal(50f, boost.position.z);
        });
    }

    [Fact]
    public void AirSpawnerDropsOneEveryDelay() {
        AirSpawnDown spawner = Make("AirSpawnDown", 0f, 15f, 50f).AddComponent<AirSpawnDown>();
        spawner.air = new[] { Make("Bomb", 0f, 0f, 0f) };
        spawner.air[0].SetActive(false);
        spawner.delaytimer = 1f;
        // With a 1 s delay there are no bombs by 0.98 s and exactly two by 2.1 s.
        Run(0.98f);
        Assert.Equal(0, Count("Bomb(Clone)"));
        Run(1.12f);
        Assert.Equal(2, Count("Bomb(Clone)"));
    }
}

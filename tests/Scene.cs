using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and empty PlayerPrefs.
/// </summary>
public abstract class Scene {
    protected Scene() {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
    }

    protected static void Run(float seconds) {
        for (int i = 0; i < (int)(seconds / Time.deltaTime + 0.5f); i++) {
            Engine.Step();
        }
    }
}

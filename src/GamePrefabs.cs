using UnityEngine;

/// <summary>
/// Contains prefab references to create gameobjects dynamically.
/// This monobehaviour must be manually attached to sceneobjects only.
/// </summary>
public class GamePrefabs : MonoBehaviour {
    /// <summary>
    /// Set in Start, so the static getters throw NullReferenceException if read before this
    /// object's Start has run.
    /// </summary>
    private static GamePrefabs _instance;

    public AbstractPlayerContainer _PlayerContainerPrefab;
    public ParticleSystem _SnowballParticleSystem;

    void Start() {
        _instance = this;
    }

    /// <summary>
    /// Returns whichever instance ran Start last when several exist in the scene.
    /// </summary>
    public static AbstractPlayerContainer PlayerContainerPrefab
    {
        get { return _instance._PlayerContainerPrefab; }
    }

    public static ParticleSystem SnowballParticleSystem {
        get { return _instance._SnowballParticleSystem; }
    }
}

using UnityEngine;
// I have followed Unity recommendations and this is a singleton, i'm sure there is a better way to do this
// but judging by how much time it has cost me already :'( let's go for the object pool
public class ObjectPoolManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is only safe to read from Start or later; a second manager in the scene
    /// replaces the first.
    /// </summary>
    public static ObjectPoolManager Instance;

    public ObjectPool SnowballProjectilePool;
    public ObjectPool SnowballParticleSystemPool;
    public ObjectPool AudioSourcePool;

    private void Awake()
    {
        Instance = this;
    }
}

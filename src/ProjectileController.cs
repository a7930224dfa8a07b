using UnityEngine;

/// <summary>
/// A thrown snowball from ObjectPoolManager's SnowballProjectilePool. Its first collision is
/// announced through ProjectileManager, plays an impact effect there and sends it back to the
/// pool; with no hit it goes back after lifeTime seconds. It never collides with its thrower.
/// </summary>
public class ProjectileController : MonoBehaviour
{
	public float lifeTime = 3f;

	private GameObject sender;
	private Collider senderCollider;
	private bool isFlying;
	private float elapsedTime;

	private void Update()
	{
		if(!isFlying)
		{
			return;
		}
		elapsedTime += Time.deltaTime;
		if(elapsedTime >= lifeTime)
		{
			ReturnToPool();
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		// One hit per throw.
		if(!isFlying)
		{
			return;
		}
		isFlying = false;

		ProjectileManager.HitProjectile(sender, collision.gameObject);
		PlayImpact();
		ReturnToPool();
	}

	private void Launch(GameObject thrower, Transform spawnPoint, Vector3 strength, Collider throwerCollider)
	{
		sender = thrower;
		senderCollider = throwerCollider;
		transform.position = spawnPoint.position;
		transform.rotation = spawnPoint.rotation;
		if(senderCollider != null)
		{
			Physics.IgnoreCollision(GetComponent<Collider>(), senderCollider);
		}
		GetComponent<Rigidbody>().velocity = strength;
		elapsedTime = 0;
		isFlying = true;

		ProjectileManager.SendProjectile(sender);
	}

	/// <summary>
	/// The effect removes itself (ParticleSystemAutoDestroy); its pool replaces it.
	/// </summary>
	private void PlayImpact()
	{
		GameObject effect = ObjectPoolManager.Instance.SnowballParticleSystemPool.GetObject();
		effect.transform.position = transform.position;
		ParticleSystem particles = effect.GetComponent<ParticleSystem>();
		if(particles != null)
		{
			particles.Play();
		}
	}

	private void ReturnToPool()
	{
		isFlying = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		if(senderCollider != null)
		{
			Physics.IgnoreCollision(GetComponent<Collider>(), senderCollider, false);
		}
		sender = null;
		senderCollider = null;
		ObjectPoolManager.Instance.SnowballProjectilePool.ReturnObject(gameObject);
	}

	public static ProjectileController Create(GameObject sender, Transform spawnPoint, Vector3 strength, Collider senderCollider)
	{
		GameObject projectileObject = ObjectPoolManager.Instance.SnowballProjectilePool.GetObject();
		ProjectileController projectile = projectileObject.GetComponent<ProjectileController>();
		projectile.Launch(sender, spawnPoint, strength, senderCollider);
		return projectile;
	}
}

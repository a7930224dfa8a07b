using UnityEngine;

/// <summary>
/// Tells listeners when a projectile is thrown and when it hits something. sender is the thrower,
/// collided the object hit.
/// </summary>
public class ProjectileManager
{
	public delegate void ProjectileSent(GameObject sender);
	public delegate void ProjectileHit(GameObject sender, GameObject collided);

	public static event ProjectileSent OnProjectileSent;
	public static event ProjectileHit OnProjectileHit;

	public static void SendProjectile(GameObject sender)
	{
		ProjectileSent handler = OnProjectileSent;
		if(handler != null)
		{
			handler(sender);
		}
	}

	public static void HitProjectile(GameObject sender, GameObject collided)
	{
		ProjectileHit handler = OnProjectileHit;
		if(handler != null)
		{
			handler(sender, collided);
		}
	}
}

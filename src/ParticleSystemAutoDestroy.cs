/*
 * Destroys its own GameObject once the attached particle system stops being alive.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour
{
	private ParticleSystem ps;

	public void Start()
	{
		ps = GetComponent<ParticleSystem>();
	}

	public void Update()
	{
		if(ps && !ps.IsAlive())
		{
			Destroy(this.gameObject);
		}
	}
}

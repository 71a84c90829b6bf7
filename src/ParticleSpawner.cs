/*
 * Gives the scripts their one pool of particle effects, ParticlePool, and marks the scene object
 * that holds the effects while they wait in the pool, PartiplePoolRoot (the object this sits on).
 */
using UnityEngine;

public class ParticleSpawner : MonoBehaviour
{
	public static SpawnPool ParticlePool = new SpawnPool();
	public static Transform PartiplePoolRoot;

	void Awake()
	{
		PartiplePoolRoot = transform;
	}
}

/*
 * The particle effects' pool behind ParticleSpawner.ParticlePool. Spawn hands out an effect by
 * name, active, named exactly so and parented under ParticleSpawner.PartiplePoolRoot for the
 * caller to move: a copy put back earlier with Despawn when there is one, else a new one from its
 * view at Resources/Prefabs/Particles/<name>. Despawn deactivates an effect where it is (its one
 * caller, EnableBalloonParticle, moves it under the pool root itself) and keeps it for the next
 * Spawn of that name.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool
{
	List<Transform> despawned = new List<Transform>();

	public Transform Spawn(string effectName)
	{
		despawned.RemoveAll(effect => effect == null);
		Transform spawned = despawned.Find(effect => effect.name == effectName);
		if (spawned != null)
		{
			despawned.Remove(spawned);
		}
		else
		{
			spawned = (Object.Instantiate(Resources.Load("Prefabs/Particles/" + effectName)) as GameObject).transform;
			spawned.name = effectName;
		}
		spawned.SetParent(ParticleSpawner.PartiplePoolRoot, false);
		spawned.gameObject.SetActive(true);
		return spawned;
	}

	public void Despawn(Transform effect)
	{
		effect.gameObject.SetActive(false);
		despawned.Add(effect);
	}
}

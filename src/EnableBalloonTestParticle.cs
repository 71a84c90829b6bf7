/*
 * Whenever the object is disabled, turns emission back on for this particle system and its orange,
 * violet and yellow children. This undoes the shutdown that EnableBalloonParticle performs, so a
 * reused pooled copy emits again.
 */
using UnityEngine;

public class EnableBalloonTestParticle : MonoBehaviour {

	public void OnDisable()
    {
		ParticleSystem.EmissionModule subemitorvalue1 = this.transform.GetComponent<ParticleSystem>().emission;
		subemitorvalue1.enabled= true;
		
		ParticleSystem.EmissionModule subemitorvalue2 = this.transform.Find("balloon-orange").GetComponent<ParticleSystem>().emission;
		subemitorvalue2.enabled= true;
		
		ParticleSystem.EmissionModule subemitorvalue3 = this.transform.Find("balloon-violet").GetComponent<ParticleSystem>().emission;
		subemitorvalue3.enabled= true;
		
		ParticleSystem.EmissionModule subemitorvalue4 = this.transform.Find("balloon-yellow").GetComponent<ParticleSystem>().emission;
		subemitorvalue4.enabled= true;
	}

}

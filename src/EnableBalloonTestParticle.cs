/*
 * Whenever the object is disabled, turns emission back on for this particle system and its orange,
 * violet and yellow children. This undoes the shutdown that EnableBalloonParticle performs, so a
 * reused pooled copy emits again.
 */
using UnityEngine;

public class EnableBalloonTestParticle : MonoBehaviour {

	public void OnDisable()
    {
		ParticleSystem.EmissionModule balloonTestEmission = this.transform.GetComponent<ParticleSystem>().emission;
		balloonTestEmission.enabled= true;
		
		ParticleSystem.EmissionModule orangeEmission = this.transform.Find("balloon-orange").GetComponent<ParticleSystem>().emission;
		orangeEmission.enabled= true;
		
		ParticleSystem.EmissionModule violetEmission = this.transform.Find("balloon-violet").GetComponent<ParticleSystem>().emission;
		violetEmission.enabled= true;
		
		ParticleSystem.EmissionModule yellowEmission = this.transform.Find("balloon-yellow").GetComponent<ParticleSystem>().emission;
		yellowEmission.enabled= true;
	}

}

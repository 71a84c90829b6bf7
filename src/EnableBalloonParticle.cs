/*
 * Runs a timed balloon celebration. On enable it hides the child "balloon". Three seconds later it
 * stops the sibling "balloon-test" and its three coloured emitters, a second after that it shows
 * "balloon", and five seconds later it hands "balloon-test" back to the particle pool.
 */
using UnityEngine;
using System.Collections;

public class EnableBalloonParticle : MonoBehaviour {
	
	void OnEnable () 
	{
		this.transform.Find("balloon").gameObject.SetActive(false);
		StartCoroutine("BalloonEnable");
	}
	
	IEnumerator BalloonEnable()
	{
		yield return new WaitForSeconds(3.0f);
		// The emission module is a struct, but setting enabled on this copy still changes the
		// particle system it came from.
		ParticleSystem.EmissionModule balloonTestEmission = this.transform.parent.Find("balloon-test").GetComponent<ParticleSystem>().emission;
		balloonTestEmission.enabled= false;
		
		ParticleSystem.EmissionModule orangeEmission = this.transform.parent.Find("balloon-test/balloon-orange").GetComponent<ParticleSystem>().emission;
		orangeEmission.enabled= false;
		
		ParticleSystem.EmissionModule violetEmission = this.transform.parent.Find("balloon-test/balloon-violet").GetComponent<ParticleSystem>().emission;
		violetEmission.enabled= false;
		
		ParticleSystem.EmissionModule yellowEmission = this.transform.parent.Find("balloon-test/balloon-yellow").GetComponent<ParticleSystem>().emission;
		yellowEmission.enabled= false;
		
		yield return new WaitForSeconds(1.0f);
		this.transform.Find("balloon").gameObject.SetActive(true);
		yield return new WaitForSeconds(5.0f);
		ParticleSpawner.ParticlePool.Despawn(this.transform.parent.Find("balloon-test"));
		this.transform.parent.Find("balloon-test").SetParent(ParticleSpawner.PartiplePoolRoot);
	}
}

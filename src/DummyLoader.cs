/*
 * Plays and stops every particle system, except flags, rain and snow, then resets the game through
 * GameManager one second later.
 */
using UnityEngine;

public class DummyLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    ParticleSystem[] particles = UnityEngine.Object.FindObjectsOfType<ParticleSystem>();
		Debug.Log("Numero de particulas: " + particles.Length);
		for(int i=0; i<particles.Length; i++){
			// Names are matched as substrings and are case sensitive.
			if(particles[i].name.Contains("Banderines") || particles[i].name.Contains("rain") || particles[i].name.Contains("Snow")) { continue;}
			particles[i].Play();
			particles[i].Stop();
		}
		
		this.Invoke("StartGame",1);
	}
	
	void StartGame(){
		GameManager.Instance.ResetGame();
	}
}

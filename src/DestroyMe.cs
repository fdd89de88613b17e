/*
 * Destroys its GameObject when no camera renders it, or on request.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour {

	void OnBecameInvisible() {
		Destroy();
	}
	public void Destroy(){
		Destroy(this.gameObject);
	}
}

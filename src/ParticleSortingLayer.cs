/*
 * Moves this object's particle renderer to a named sorting layer and order when it starts.
 */
using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour
{
	public int sortingOrder = 51;
	public string sortingLayerName = "foreground";

	void Start()
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}

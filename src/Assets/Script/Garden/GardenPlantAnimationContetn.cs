/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class GardenPlantAnimationContetn : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}

/*
 * Pickup that triggers turnOnNitro on the Player-tagged object, then destroys itself.
 */
using UnityEngine;

public class Nitro : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Player"))
		{
			GameObject.FindGameObjectWithTag("Player").SendMessage("turnOnNitro");
			Destroy(gameObject);
		}
	}
}

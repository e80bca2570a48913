/*
 * Plays the banked particle effect while a PlayerBody-tagged collider stays inside this trigger,
 * first aligning the effect's parent with this object's grandparent rotation, and stops it on
 * exit.
 */
using UnityEngine;

public class BankedParticlesTrigger : MonoBehaviour {
	public GameObject BankedParticles;

	private Transform goalTransform;
	private ParticleSystem bankedParticlesSystem;

	void Awake() {
		goalTransform = transform.parent;
		bankedParticlesSystem = BankedParticles.particleSystem;
	}

	void OnTriggerEnter(Collider collider) {
		if (collider.CompareTag("PlayerBody")) {
			BankedParticles.transform.parent.rotation = goalTransform.parent.rotation;
			bankedParticlesSystem.Play();
		}
	}

	void OnTriggerExit(Collider collider) {
		if (collider.CompareTag("PlayerBody")) {
			bankedParticlesSystem.Stop();
		}
	}
}

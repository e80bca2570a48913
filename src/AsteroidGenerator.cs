/*
 * Pulls asteroids from CFX_SpawnSystem onto random points of the planet; Generate also enables
 * tapping, and KillAll kills every active asteroid.
 */
using UnityEngine;

public class AsteroidGenerator : MonoBehaviour {
	public GameObject AsteroidPrefab;

	public Asteroid Spawn() {
		Asteroid asteroid = CFX_SpawnSystem.GetNextObject(AsteroidPrefab, true).GetComponent<Asteroid>();
		// Enabling gravity comes first: it gives a parentless asteroid its orbit container, which
		// MoveToRandomPoint then rotates.
		asteroid.planetaryGravity.enabled = true;
		asteroid.planetaryGravity.MoveToRandomPoint();
		return asteroid;
	}

	public Asteroid Generate() {
		Asteroid asteroid = Spawn();
		asteroid.GetComponent<AsteroidTap>().enabled = true;
		return asteroid;
	}

	public void KillAll() {
		foreach (GameObject asteroid in GameObject.FindGameObjectsWithTag("Asteroid")) {
			asteroid.GetComponent<Asteroid>().Kill();
		}
	}
}

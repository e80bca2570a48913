using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out the empty containers, at the planet's centre, that carry objects over the planet.
/// </summary>
public static class OrbitContainerPool {
	private static readonly Stack<GameObject> containers = new Stack<GameObject>();

	public static GameObject Get() {
		return containers.Count > 0 ? containers.Pop() : new GameObject("OrbitContainer");
	}

	public static void Recycle(GameObject container) {
		containers.Push(container);
	}
}

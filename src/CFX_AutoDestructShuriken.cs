/*
 * Polls the particle system every half second and, once it and its children are dead, deactivates
 * or destroys the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {
    public bool OnlyDeactivate;
	
	private void OnEnable() {
        // Polling restarts on every enable, e.g. after being deactivated and reused.
        StartCoroutine("CheckIfAlive");
    }
 
    private IEnumerator CheckIfAlive() {
        while (true) {
            yield return new WaitForSeconds(0.5f);
            if (!GetComponent<ParticleSystem>().IsAlive(true)) {
                if (OnlyDeactivate) gameObject.SetActive(false);
                else Destroy(gameObject);
                break;
            }
        }
    }
}

using UnityEngine;

[System.Serializable]
public class ElectricityBallOrbit : MonoBehaviour {

	public GameObject ElectricityBallPrefab;

	private ShieldRadar shieldRadar;

	// Use this for initialization
	public void Start () {
		Shield shield = transform.parent.gameObject.GetComponent<Shield>();
		shieldRadar = shield.Radar;
	}
	
	// Update is called once per frame
	public void Update () {
		// Orbits the shield radar at 200 degrees per second around its up axis. This is frame-rate
		// independent through deltaTime.
		transform.RotateAround(shieldRadar.transform.position, shieldRadar.transform.up, 200 * Time.deltaTime);
	}

}

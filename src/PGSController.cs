/*
 * Turns on Play Games Services debug logging, then starts player authentication on Start.
 */
using UnityEngine;

public class PGSController : MonoBehaviour {
	void Start () {
		PlayGameServices.enableDebugLog(true);
		PlayGameServices.authenticate();
	}

	void Update () {
	}
}

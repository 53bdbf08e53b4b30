/*
 * Runs the token ads controller on every second Start, counted across all instances and beginning
 * with the second.
 */
using UnityEngine;

public class TokenADSInvoker : MonoBehaviour {

	private static byte iterator = 1;

	// Use this for initialization
	void Start () {
		if(iterator % 2 == 0){
			TokenAdsController.instance.Run();
		}
		iterator++;
	}
}

/*
 * After a random delay, moves a single explosion object over and over to a random local x between
 * the minimum and maximum, with y and z at zero, and restarts it. It waits a fresh random delay
 * between the minimum and maximum delay each time.
 */
using UnityEngine;
using System.Collections;

public class RandomExplosions : MonoBehaviour {
	
	[SerializeField]
	private float _maxDelay;
	[SerializeField]
	private float _maxX;
	[SerializeField]
	private float _minX;
	[SerializeField]
	private float _minDelay;
	[SerializeField]
	private GameObject _explosionPrefab;

	// Use this for initialization
	void  Start () 
  {
    _explosionPrefab.SetActive(false);
    StartCoroutine(RandomExplosionsCoroutine());
	}

  private IEnumerator RandomExplosionsCoroutine ()
  {
    yield return new WaitForSeconds(Random.Range(_minDelay, _maxDelay));
    while (true)
    {
      Random.seed = (int)Time.time;
      _explosionPrefab.transform.localPosition = new Vector3(Random.Range(_minX, _maxX), 0, 0);
      // Deactivating first means the activation restarts the object even if it was already active.
      _explosionPrefab.SetActive(false);
      _explosionPrefab.SetActive(true);
      yield return new WaitForSeconds(Random.Range(_minDelay, _maxDelay));
    }
  }
}

/*
 * Destroys its object once timeToDie seconds of scaled game time have passed since Start.
 */
using UnityEngine;

[System.Serializable]
public class dieInSeconds : MonoBehaviour {

	public float timeToDie;
	private float timer;

	public void Start () {
		timer = 0;
	}

	public void Update () {
		timer += Time.deltaTime;
		if (timer > timeToDie){
			Destroy(gameObject);
		}
	}
}

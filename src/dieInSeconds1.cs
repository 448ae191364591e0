/*
 * Destroys its object after timeToDie seconds of game time; DieIn changes that limit, which is
 * checked against the time already counted.
 */
using UnityEngine;

[System.Serializable]
public class dieInSeconds1 : MonoBehaviour {

	public float timeToDie;
	private float timer;

	public void Start () {
		timer = 0;
	}

	public void DieIn (float timeto) {
		timeToDie = timeto;
	}

	public void Update () {
		timer += Time.deltaTime;
		if (timer > timeToDie){
			Destroy(gameObject);
		}
	}
}

/*
 * Destroys its object once Die has been called and timeToDie seconds have since passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class die : MonoBehaviour {

	public  float timeToDie;
	private float timer;
	public bool ax ;
	
	
	public void Start () {
		timer = 0;
	}
	
	/// <summary>
	/// When run as a coroutine, destroys the object after about a hundredth of a second.
	/// </summary>
	public IEnumerator WaitAndDie(){
		yield return new WaitForSeconds(.01f);
		Destroy(gameObject);
	}
	
	public void  Die(){
		ax = true;
	}
	
	public void Update () {
		if(ax)
			timer += Time.deltaTime;
		if (timer > timeToDie){
			Destroy(gameObject);
		}
}
}

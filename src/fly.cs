/*
 * A flying target that crashes when a rock enters its trigger. It starts moving with pushForce. On
 * the first rock hit it flings the rock upward, lights the flames and asks GameManager for a coin,
 * an explosion and a sound. It then starts baby requests, destroys itself and, if hide is set,
 * hides hideObj.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[System.Serializable]
public class fly : MonoBehaviour {
	public int numBabies;
	public bool crashing;
	public GameObject flames;
	public Vector3 deathForce;
	public Vector3 pushForce;
	public bool hide = false;
	public GameObject hideObj;
	public int objValue;
	public GameObject gameManager;
	

	
	public void Start () {
		gameManager = GameObject.Find("GameManager");
		rigidbody.velocity = pushForce;
		flames.SetActiveRecursively(false);
	}

	
	public void FixedUpdate () {

		if(crashing)
			rigidbody.AddForce(deathForce);
	
}
	
	public void OnTriggerEnter (Collider obj) {	
		// The crashing flag makes only the first rock count.
		if(obj.tag == "rock" && crashing == false){
			obj.rigidbody.velocity = new Vector3 (Random.Range(-100,100),Random.Range(400,400),Random.Range(-100,100));

			flames.SetActiveRecursively(true);
			crashing = true;
			SphereCollider sphereCollider = GetComponent(typeof(SphereCollider)) as SphereCollider;
			sphereCollider.isTrigger = true;
			StartCoroutine(makeBaby());
			gameManager.SendMessage("MakeCoin",this.transform.position);
			// SendMessage passes a single argument, so 3, x and y + 2 are packed into one Vector3;
			// at position (5, 10) this sends (3, 5, 12).
			var explosionInfo = new Vector3(3,this.transform.position.x,this.transform.position.y + 2);
			gameManager.SendMessage("makeExplosion",explosionInfo);
			gameManager.SendMessage("PlaySound", new Vector3(2,1,1));
			Destroy(gameObject);
			if(hide)
				hideObj.SetActiveRecursively(false);
		}
	}	


public IEnumerator makeBaby(){
	var info = new Vector3(0,0,0);
	for (int i = 0;	 i < numBabies;	i++){
		info = new Vector3 (transform.position.x, transform.position.y, 0);
		gameManager.SendMessage("makeBaby", info);
		yield return new WaitForSeconds(2);
	}
}
}

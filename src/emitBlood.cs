/*
 * On collision, asks GameManager to emit blood 20 units below this object, at most once per 0.2
 * seconds, with bloodTimer as the cooldown.
 */
using UnityEngine;

[System.Serializable]
public class emitBlood : MonoBehaviour {

public float bloodTimer;
public GameObject bloodSpray;


public void Start () {
	
}

public void Update () {
	bloodTimer += Time.deltaTime;
}

public void OnCollisionEnter () {

	if(bloodTimer > .2f){
		GameObject.Find("GameManager").SendMessage("BloodEmit", transform.position + new Vector3(0,-20,0));
		bloodTimer = 0;
	}
		
}
}

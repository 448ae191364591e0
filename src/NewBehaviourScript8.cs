using UnityEngine;

public class NewBehaviourScript8 : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		// Pushes up every frame while below height 50, and much harder while inside any trigger.
		if (this.transform.position.y < 50)
		this.rigidbody.AddForce(new Vector3(0,1000,0));
	}
	
	public void OnTriggerEnter(Collider obj)
	{
	}
	
	public void OnTriggerStay(Collider obj) 
	{
		rigidbody.AddForce(new Vector3(0,20000,0));
	}
	
	public void OnTriggerEnd()
	{
	}
}

using UnityEngine;

public class PlayerScript : MonoBehaviour {
	
	
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	
	}
	
	/// <summary>
	/// Needs an object named "GameManager" that accepts HitCat and AddJewel messages.
	/// </summary>
	public void OnCollisionEnter(Collision obj)
	
	{
		if (obj.gameObject.tag == "bird")
		{
				GameObject.Find("GameManager").SendMessage("HitCat");
				
				print(obj.gameObject.name);
				
		}
		
		if (obj.gameObject.tag == "jewel")
		{
			GameObject.Find("GameManager").SendMessage("AddJewel",1);
			
			
			Destroy(obj.gameObject);
		}
	}
	
	
	
}

using UnityEngine;

/// <summary>
/// Bird that flies left, drops a rock on a kitten or shield below it, and scores when hit.
/// </summary>
public  class birdScriptold :MonoBehaviour {
	
	public  bool dead;
	public GameObject pointsDisplay;
	public GameObject explode;
	
	//Rock drop things
	public GameObject rock;
	public bool droppedRock;
	
	public float dropTimer;
	public float dropResetTime;
	
	//speed
	public float birdSpeed;
	
	// Use this for initialization
	public void Start () {
		rigidbody.velocity = new Vector3 (-birdSpeed,0,0);
		
		dropTimer = dropResetTime;
		// dropTimer is already set from dropResetTime above, so a zero reset time still starts the
		// timer at 0.
		if (dropResetTime==0)dropResetTime = 10;
	}
	
	// Update is called once per frame
	public void Update () {
		
		
		// After a drop, no new rock comes until dropTimer passes dropResetTime.
		if (droppedRock)
		{	
			dropTimer+=Time.deltaTime;
			if (dropTimer>dropResetTime)
			{
				droppedRock = false;
				dropTimer = 0;
			}
		}
		
		//Raycast down
		RaycastHit hit;
		if (Physics.Raycast (transform.position,new Vector3(0,-1,0),out hit))
		{
			// && binds tighter than ||, so each tag check carries its own !droppedRock.
			if (hit.collider.gameObject.tag == "kitten"  && !droppedRock || hit.collider.gameObject.tag == "shield" && !droppedRock )
			{
				droppedRock = true;
				print("gotone");
				GameObject sRock = (GameObject)Instantiate(rock,transform.position,Quaternion.identity);
				
			}
		}
	}
	
	public void OnTriggerEnter(Collider obj)
	{	GameObject hud = GameObject.Find("GameManager");
		
		// Every kind of kill below is worth the same 100 points.
		int birdScore = 100;
		
		
		
		
		//If bullet hits
		if (obj.tag == "bullet" && !dead )
		{
			dead = true;
			gameObject.rigidbody.useGravity = true;
			gameObject.rigidbody.isKinematic = false;
			
			// Pushes the bird away from the bullet and the bullet away from the bird, at twice
			// their separation.
			rigidbody.velocity = -(transform.position - obj.transform.position)*2;	//IMpact force is the direction of the velocity times how fast the velocity
			obj.rigidbody.velocity = (obj.transform.position - transform.position)*2;
			
			hud.SendMessage("KillBird");
			hud.SendMessage("AddScore",birdScore);
			
			GameObject newPoints = (GameObject)Instantiate(pointsDisplay,transform.position,Quaternion.identity);
			newPoints.GetComponent<TextMesh>().text =""+birdScore;
			
			//run explode thingy
			GameObject explosion = (GameObject)Instantiate(explode,transform.position+new Vector3(0,-0.1f),Quaternion.identity);
			
			Destroy(obj.gameObject);
			Destroy (gameObject);	
		}
		
		//If bird hits bird
		if (obj.tag == "bird" && !dead )
		{
			// Bird-on-bird hits never set dead, so the other bird can score on its own trigger
			// too.
			gameObject.rigidbody.useGravity = true;
			
			rigidbody.velocity = -((transform.position - obj.transform.position)*1);	//IMpact force is the direction of the velocity times how fast the velocity
			obj.rigidbody.velocity = ((obj.transform.position - transform.position)*1);
			
			hud.SendMessage("KillBird");
			hud.SendMessage("AddScore",birdScore);
			GameObject newPoints = (GameObject)Instantiate(pointsDisplay,transform.position,Quaternion.identity);
			Destroy(gameObject);
			//run explode thingy
			GameObject explosion = (GameObject)Instantiate(explode,transform.position+new Vector3(0,-0.1f),Quaternion.identity);
			
		}
		
		//hits box
		if (obj.tag == "box" && !dead )
		{
			dead = true;
			gameObject.rigidbody.useGravity = true;
			
			rigidbody.velocity = -((transform.position - obj.transform.position)*1);	//IMpact force is the direction of the velocity times how fast the velocity
			obj.rigidbody.velocity = ((obj.transform.position - transform.position)*1);
			
			hud.SendMessage("KillBird");
			hud.SendMessage("AddScore",birdScore);
			
			GameObject newPoints2 = (GameObject)Instantiate(pointsDisplay,transform.position,Quaternion.identity);
			Destroy(gameObject);
		}
		
		//hit with bomb
		if (obj .name == "KillBird" && !dead )
		{
			hud.SendMessage("KillBird");
		}
		
	}
	
	public GameObject PickObject ()
	{
		return null;
	}
}

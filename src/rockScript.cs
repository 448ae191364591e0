/*
 * Drives one thrown physics object whose behaviour depends on objType, reporting every sound,
 * effect and count change to the "GameManager" object through SendMessage. Start finds that
 * manager, and Jump later releases the body into motion after a delay. Each frame, Update limits
 * speed, records oldVel, advances timer, removes objects that fall too far and detonates type 3
 * after 15 seconds. OnCollisionEnter uses oldVel to damp sudden speed gains, sets bounce strength
 * from goodHitCount and device tilt, then runs the branch for the current objType.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class rockScript : MonoBehaviour {
	
	public GameObject gameManager;
	/// <summary>
	/// Selects the collision branch: 0 plays animations and sets points per bounce, 1 explodes on
	/// any contact, 2 and 3 stick to "catch" objects, and 3 also self-detonates once timer passes
	/// 15.
	/// </summary>
	public int objType;
	public int explosionType;
	
	public float startTime;
	public float timer;
	
	/// <summary>
	/// Speed from the previous Update, read by OnCollisionEnter to measure how much an impact
	/// changed speed.
	/// </summary>
	public float oldVel;

	public Vector3 jumpSpeed;	
	
	public bool dead;
	
	public int hitCount;
    /// <summary>
    /// Counts hits on "Player"-tagged objects, held at 5, and picks both bounce speed and point
    /// tier.
    /// </summary>
    public int goodHitCount;
	
	public int totalPoints;
	
	public int levelNum;
	public int[] bounceLevels;
	// Use this for initialization
	public void Start () {
		if(objType == 0)
			animation.Play ();
		// Every SendMessage call below goes through this reference, so the manager object must
		// exist by this name.
		gameManager = GameObject.Find ("GameManager");
		totalPoints = 0;
	}
	
	public void Explode () {
        
	   float radius = 40.0F;
       float power = 50000.0F;
       Vector3 explosionPos = transform.position;                       
       Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
	}
	
	/// <summary>
	/// Sends makeAngel a Vector3 of a 1-second duration plus x and y, then queues destruction;
	/// Unity destroys at frame end, so code after a call here still runs.
	/// </summary>
	public void WaitAndDie(){
		float seconds = 1;
		gameManager.SendMessage("makeAngel", new Vector3(seconds,transform.position.x,transform.position.y));
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Waits 2 s before handing the body to physics with the given velocity, and a further 0.6 s
	/// before the sphere collider stops being a trigger and starts producing collisions.
	/// </summary>
	public IEnumerator Jump (Vector3 speed) {
		Vector3 jumpVel = speed;
		yield return new WaitForSeconds(2);
		animation.Play();
		if(objType == 0){
		rigidbody.isKinematic = false;		
		rigidbody.velocity = jumpVel;
		}
		else {
			rigidbody.isKinematic = false;		
		rigidbody.velocity = jumpVel;
		}
		yield return new WaitForSeconds(.6f);
		((SphereCollider)GetComponent(typeof(SphereCollider))).isTrigger = false;
	}
	
	// Update is called once per frame
	public void Update () {
	// Limits apply only while physics drives the body, and only upward and rightward: y above 750
	// and x above 250 are cut, while negative values pass unchanged.
	if(!rigidbody.isKinematic){
		if(rigidbody.velocity.y > 750)
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 750, rigidbody.velocity.z);
		if(rigidbody.velocity.x > 250)
			rigidbody.velocity = new Vector3(250, rigidbody.velocity.y, rigidbody.velocity.z);
		if(transform.position.y < -200){
			gameManager.SendMessage("MinusBaby");
			Destroy(gameObject);
		}
	}
		timer += Time.deltaTime;
		
		oldVel = rigidbody.velocity.magnitude;
		
		var rotateAmount = 5 * Time.deltaTime;//speed of rotate
		
		var targetDir = transform.position + rigidbody.velocity.normalized;//target position
		
		var targetRotation = Quaternion.LookRotation(transform.position + Vector3.forward); //turn baby towards its position
		// Destruction is deferred to frame end, so this fires once rather than on every later
		// frame.
		if(objType == 3 && timer > 15)bombExplode();
		
	}
	
	/// <summary>
	/// Sends makeExplosion a 6-second duration at 2 units above the object, lowers the manager's
	/// count and destroys the object.
	/// </summary>
	public void bombExplode(){
		gameManager.SendMessage("PlaySound",new Vector3(10,1,1));
		float seconds = 6;
		gameManager.SendMessage("makeExplosion", new Vector3(seconds,transform.position.x,transform.position.y+2));
		gameManager.SendMessage("MinusBaby");
		Destroy(gameObject);
	}
	
	public void Level(int level){
		levelNum = level;
	}
	
	public IEnumerator OnCollisionEnter (Collision obj) {
	
	float newVel =rigidbody.velocity.magnitude;
	float change = newVel - oldVel;
	
	// Limits a speed jump from the impact: old 100 and new 350 gives a gain of 250, so velocity is
	// rescaled to magnitude 200 in the same direction.
	if(newVel - oldVel > 200)
		rigidbody.velocity = rigidbody.velocity.normalized*200;
	
		hitCount++;
		if (obj.gameObject.tag == "Player"){
			
				GameObject.Find ("trampolineRigged").animation.Play();
			
				gameManager.SendMessage("PlaySound",new Vector3(3,Random.Range(.7f,1.6f),.5f ));
			goodHitCount++;
            if (goodHitCount > 5) goodHitCount = 5;
			
			float tilt = -Input.acceleration.y;
			
			var bounceDirection = rigidbody.velocity.normalized;
			int speedMult = 0;
			int timeAdd = 0;
            // Tier by player hit count, for example the third hit gives speedMult 650.
            if (goodHitCount == 1)
            {
            	speedMult = 420;
            	timeAdd = 1;
			}
			
			else if (goodHitCount == 2){
				speedMult = 550;
            	timeAdd = 3;
				}
			
			else if (goodHitCount == 3){
				speedMult = 650;
            	timeAdd = 5;
				}
			
			else if (goodHitCount == 4){
				speedMult = 750;
            	timeAdd = 5;
				}
			else if (goodHitCount == 5){
				speedMult = 850;
            	timeAdd = 5;
				}
            
			
			
			// Only the vertical component is replaced: a direction y of 0.8 at tier 2 gives 0.8 ×
			// 550 = 440, while x and z are kept.
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, bounceDirection.y*speedMult, rigidbody.velocity.z);
			if(tilt > .5f)
				tilt = .5f;
			else if(tilt <- .5f)
				tilt = -.5f;
			// Device tilt, held to 0.5 either way, pushes sideways by 300 per unit: at most 150.
			rigidbody.velocity = new Vector3(rigidbody.velocity.x + tilt*300, rigidbody.velocity.y, rigidbody.velocity.z);
		gameManager.SendMessage("PlaySound",new Vector3(6,1,1));
		}
		// Sets points by tier, overwriting totalPoints each time; tier 4 only plays a sound and
		// leaves the value from tier 3.
		if(objType == 0){
            if (goodHitCount == 1)
            {
				animation.Play("throw");
				gameManager.SendMessage("PlaySound",new Vector3(4,1,1));
				totalPoints = 1;
			}
			
			else if (goodHitCount == 2){
				animation.Play("twirl");
				gameManager.SendMessage("PlaySound",new Vector3(5,1,1));
				totalPoints = 2;
				}
			
			else if (goodHitCount == 3){
				animation.Play("super");
				gameManager.SendMessage("PlaySound",new Vector3(5,1.2f,1));
				
				totalPoints = 4;
				}
			else if (goodHitCount == 4){
				gameManager.SendMessage("PlaySound",new Vector3(5,1.4f,1));
				
				 
				}
			else if (goodHitCount == 5){
				gameManager.SendMessage("PlaySound",new Vector3(5,1.6f,1));
				
				totalPoints = 8;
				}
			
			if (obj.gameObject.tag == "catch"){
				gameManager.SendMessage("MinusBaby");
				// A catcher named "Dirty" ends through WaitAndDie, and any other catcher scores
				// and triggers steam and an explosion.
				if(obj.gameObject.name == "Dirty"){
					print ("Dirty");		
					gameManager.SendMessage("PlaySound",new Vector3(1,1.4f,.3f));
					WaitAndDie();
				}
				else
				{
				
	
					totalPoints = 3;
					
					gameManager.SendMessage("PlaySound",new Vector3(7,1,1));
					gameManager.SendMessage("PlaySound",new Vector3(8,1.4f,.3f));
					gameManager.SendMessage("BabyScore",1);
					gameManager.SendMessage("displayBabys",new Vector3(transform.position.x, transform.position.y,1));
					gameManager.SendMessage("makeSteam", transform.position);
					var infob = new Vector3(0, transform.position.x, transform.position.y);
					var infoc = new Vector3(2, transform.position.x, transform.position.y+2);
					gameManager.SendMessage("makeExplosion", infoc);
					// Moves the object away at once, because Destroy below only takes effect at
					// frame end.
					transform.position = new Vector3(1000,1000,1000);
				}
				Destroy(gameObject);
			}
			// The dead flag stops a second ground hit from repeating the health loss and effects
			// before the deferred destroy happens.
			if(obj.gameObject.name == "ground" && !dead){
				gameManager.SendMessage("PlaySound",new Vector3(9,1.2f,1));
				gameManager.SendMessage("PlaySound",new Vector3(10,1,1));
				gameManager.SendMessage("HitGround");
				gameManager.SendMessage("MinusBaby");
				gameManager.SendMessage("MinusHealth");
				gameManager.SendMessage("BloodEmit", transform.position);
				gameManager.SendMessage("MakeDeadBaby", transform.position);
				rigidbody.velocity = rigidbody.velocity*.95f;
				WaitAndDie();
				dead = true;
				transform.position = new Vector3(transform.position.x, transform.position.y-15, transform.position.z);
				transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z+45);
			}
		}
		// The explosion fires on every collision, but hitAmbulance and hitPlayer depend on the
		// tag; MinusBaby runs in every case because the braceless if covers only hitPlayer.
		if(objType == 1){
			print(obj.gameObject.tag);
			var info = new Vector3(4, transform.position.x, transform.position.y+2);
			gameManager.SendMessage("makeExplosion", info);
				if (obj.gameObject.tag == "catch" || obj.gameObject.tag == "ambulence"){
					gameManager.SendMessage("hitAmbulance");
				}
					
			if (obj.gameObject.tag == "Player" || obj.gameObject.tag == "firemen")
			gameManager.SendMessage("hitPlayer");
				gameManager.SendMessage("MinusBaby");
				
			Destroy(gameObject);
		}
		// Because this method is an IEnumerator, Unity runs it as a coroutine, which allows the
		// waits below.
		if(objType == 2){
			rigidbody.AddTorque(new Vector3(Random.Range(-100,100), Random.Range(-100,100) ,Random.Range(-100,100)));
			animation.Play("poopjiggle");
			// On a catch, the body is frozen, made a trigger and parented to "newpool", then left
			// for 5 s before it is destroyed.
			if(obj.gameObject.tag == "catch"){
				animation.Stop();
				rigidbody.isKinematic = true;
				((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))).isTrigger = true;
			
				transform.parent = GameObject.Find ("newpool").transform;
				
			gameManager.SendMessage("PlaySound",new Vector3(10,1,1));
			var infoS = new Vector3(2, transform.position.x, transform.position.y+2);
			gameManager.SendMessage("makeExplosion", infoS);
			gameManager.SendMessage("MinusBaby");
				gameManager.SendMessage("poopWater");
				
				yield return new WaitForSeconds(5);
				Destroy(gameObject);
			}
			if(obj.gameObject.name == "ground"){
				
				gameManager.SendMessage("PlaySound",new Vector3(10,1,1));
				var infoR = new Vector3(5, transform.position.x, transform.position.y+2);
				gameManager.SendMessage("makeExplosion", infoR);
				gameManager.SendMessage("MinusBaby");
				Destroy(gameObject);
			}
		}
	
		if(objType == 3){
			rigidbody.AddTorque(new Vector3(Random.Range(-100,100), Random.Range(-100,100) ,Random.Range(-100,100)));
			// Parks the object the same way, then detonates it through bombExplode after 2 s.
			if(obj.gameObject.tag == "catch"){
				rigidbody.isKinematic = true;
				((SphereCollider)gameObject.GetComponent(typeof(SphereCollider))).isTrigger = true;
			
				transform.parent = GameObject.Find ("newpool").transform;
				
			gameManager.SendMessage("PlaySound",new Vector3(10,1,1));
			var infoY = new Vector3(2, transform.position.x, transform.position.y+2);
			gameManager.SendMessage("makeExplosion", infoY);
			gameManager.SendMessage("MinusBaby");
				yield return new WaitForSeconds(2);
				bombExplode();
			}
		}	
		
		// After the collision branches, upward speed is raised to at least 400.
		if(rigidbody.velocity.y < 400)
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 400, rigidbody.velocity.z);

	}
	
	/// <summary>
	/// Plays num sounds 0.2 s apart with the second component rising by 0.2: for num 3 the values
	/// are 1, 1.2 and 1.4.
	/// </summary>
	public IEnumerator coinSounds(int num){
		for(var w = 0; w < num; w++){
			gameManager.SendMessage("PlaySound",new Vector3(2,1+(w*.2f),1));
			yield return new WaitForSeconds(.2f);
		}
	}
	
	/// <summary>
	/// Same as bombExplode but with a 7-second explosion duration.
	/// </summary>
	public void explode(){
	gameManager.SendMessage("PlaySound",new Vector3(10,1,1));
			float seconds = 7;
			gameManager.SendMessage("makeExplosion", new Vector3(seconds,transform.position.x,transform.position.y+2));
			gameManager.SendMessage("MinusBaby");
			Destroy(gameObject);
	
	}
	
}

/*
 * Damages a physics block by sudden velocity changes and eventually blows it up. Update compares
 * this frame's velocity with oldVel and subtracts large changes from health. A change above 80
 * explodes the block at once, while health below zero sets die so a short countdown runs first.
 * Explode pushes nearby rigidbodies and spawns a copy of the scene's explosion object.
 */
using UnityEngine;

[System.Serializable]
public class block : MonoBehaviour {


	public Mesh brokenMesh;
	public float health;
	public bool die;
	public float deathTimer;
	public Vector3 oldVel;


	public void Start () {
	health = 250;
	brokenMesh = ((MeshFilter)GameObject.Find("broken").GetComponent(typeof(MeshFilter))).mesh;
	deathTimer = Random.Range(1, 2);
}

	public void Update () {
		// This is the raw change since the last frame, not divided by time: a jump from 30 to 0
		// along one axis gives 30, costing 30 health.
		var acceleration = Mathf.Abs(Vector3.Magnitude(transform.rigidbody.velocity - oldVel));
	if(acceleration > 10)
	{
		health -= acceleration;
		
		if(health < 0)
		die = true;
		
		if(acceleration > 80)
		Explode();
	}
	oldVel = rigidbody.velocity;
	if(die)
	{
		deathTimer -= Time.deltaTime;
		if(deathTimer < 0)
		Explode();
	}
}

	public void Explode () {
float blastRadius = 40;
	float blastMagnitude = 20000;
	Vector3 blastPos = transform.position;
	Collider[] collidersToDestroy = Physics.OverlapSphere(blastPos, blastRadius);
 
	foreach (Collider  nearbyObject in collidersToDestroy)
	{
		if (nearbyObject == null) {
			continue;
		}
		if(nearbyObject.rigidbody)
		nearbyObject.rigidbody.AddExplosionForce(blastMagnitude, blastPos, blastRadius);

	}

	var explosion = GameObject.Find("explosion");
	GameObject exp = (GameObject)GameObject.Instantiate(explosion, transform.position, Quaternion.identity);
	exp.animation.Play();
	
	Destroy(gameObject);
}
}

using UnityEngine;

/// <summary>
/// Rolls the object about x in proportion to its x movement since the last frame: 0.1 units right
/// gives 0.3 degrees.
/// </summary>
public class NewBehaviourScript4 : MonoBehaviour {
	
	public Vector3 oldPos;
	
	public GameObject target;
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		
		
		float speed = Vector3.Magnitude(transform.position-oldPos);
		// Normalize of a zero vector gives zero, so a still object does not turn.
		Vector3 direction = Vector3.Normalize(transform.position-oldPos);
		float xRotation = speed*direction.x * 3;
		transform.Rotate(new Vector3(xRotation,0,0));
		
		oldPos = transform.position;
	}
}

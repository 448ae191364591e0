using UnityEngine;

/// <summary>
/// Same as the x roll, but turns about y with the sign flipped.
/// </summary>
public class NewBehaviourScript5 : MonoBehaviour {
	
	public Vector3 oldPos;
	public GameObject target;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		
		float speed = Vector3.Magnitude(transform.position-oldPos);
		Vector3 direction = Vector3.Normalize(transform.position-oldPos);
		float xRotation = speed*direction.x * 3;
		transform.Rotate(new Vector3(0,-xRotation,0));
		
		oldPos = transform.position;
		
	}
}

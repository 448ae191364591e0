/*
 * At start, moves its object to y = -150, keeping x and z, and tilts it -10 degrees about x.
 */
using UnityEngine;

[System.Serializable]
public class bloodPosition : MonoBehaviour {


	public void Start () {
		var trans = transform;
		trans.position = new Vector3(trans.position.x,-150, trans.position.z);
		trans.rotation = Quaternion.Euler(new Vector3(-10,0,0));
	}

	public void Update () {
		
	}
}

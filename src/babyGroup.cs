using UnityEngine;

/// <summary>
/// Empty behaviour with no logic of its own.
/// </summary>
public class babyGroup : MonoBehaviour {
	
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	
}

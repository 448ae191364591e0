using UnityEngine;

/// <summary>
/// Empty behaviour; timestop does nothing.
/// </summary>
public class NewBehaviourScript2 : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void timestop()
	{
		
	}
}

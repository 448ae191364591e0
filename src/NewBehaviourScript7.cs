using UnityEngine;

/// <summary>
/// Holds a baby reference and nothing else.
/// </summary>
public class NewBehaviourScript7 : MonoBehaviour {
	
	
	
	public GameObject baby;
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}

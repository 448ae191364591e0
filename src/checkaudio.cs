/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class checkaudio : MonoBehaviour {

	
	
	public void Start () {
		
	}
	
	public void Update () {
		
		
	}
}

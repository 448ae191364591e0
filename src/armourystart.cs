using UnityEngine;

public class armourystart : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		
	// Only the third bullet count is shown here.
	GameObject.Find("3bulletNum").GetComponent<TextMesh>().text = ""+PlayerPrefs.GetInt("bullet3");
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}

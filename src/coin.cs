/*
 * A coin pickup: when it is hit by an object tagged ambulence, Player or catch, it spawns the
 * stars effect, asks GameManager to play a sound and add health, then removes itself.
 */
using UnityEngine;

[System.Serializable]
public class coin : MonoBehaviour {

	public GameObject stars;
	
	public int timeScore;

	public void Start () {
	
}
	
	public void Update () {
		
}
	public void OnCollisionEnter (Collision obj) {
		print( ""+obj.gameObject.tag);
		
		if(obj.gameObject.tag ==  "ambulence" || obj.gameObject.tag == "Player" || obj.gameObject.tag == "catch"){
			Object.Instantiate(stars, this.transform.position,Quaternion.identity);
			GameObject.Find("GameManager").SendMessage("PlaySound", new Vector3(2,1,1));
			GameObject.Find("GameManager").SendMessage("AddHealth");
			Destroy(gameObject);

		}

}
	
}

/*
 * Each Count call shows the next countdown texture. Once all are shown, the next call sends GameOn
 * to GameManager and deactivates the object; with three textures, that is the fourth call.
 */
using UnityEngine;

[System.Serializable]
public class gameCountdown : MonoBehaviour {

	public Texture2D[] textures;
	public int textureNum;
	
	public void Start () {
		textureNum = 0;
	}
	
	public void Count () {
		if(textureNum < textures.Length){
			gameObject.renderer.material.mainTexture = textures[textureNum];
			textureNum++;
		}
		else {
			GameObject.Find("GameManager").SendMessage("GameOn");
			gameObject.SetActiveRecursively(false);
		}
		
		
		
	}
}

/*
 * Pages through pageTextures on this object while holding the game paused. A tap that raycasts
 * onto an object of the same name shows the next texture. A tap after the last texture destroys
 * the object and restores time scale 1. OnEnable and OnDisable attach and detach the tap handler.
 */
using UnityEngine;

[System.Serializable]
public class flipbook : MonoBehaviour {
	
	public Texture2D[] pageTextures;
	public int textureNum;
	
	public void OnEnable () {
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
	}
	
	public void OnDisable () {
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
		Time.timeScale = 1;
	}
	
	public void FingerGestures_OnFingerTap ( int fingerIndex,  Vector2 fingerPos ) {
		var obj = PickObject( fingerPos );
		// The hit is matched by name, so any object sharing this name also advances the pages.
		if(obj != null && obj.name == gameObject.name){
			textureNum ++;
			if(textureNum < pageTextures.Length){
				gameObject.renderer.material.mainTexture = pageTextures[textureNum];
				
			}
			else {
				Destroy(gameObject);
				Time.timeScale = 1;
			}
		}
		
		


	}

	public void FingerGestures_OnFingerDown ( int fingerIndex,  Vector2 fingerPos ) {

	}

	public void Start () {
		
	}
	
	public void Update () {
		// Re-applied every frame, keeping the game frozen until this object goes away.
		Time.timeScale = 0f;
	}

	public GameObject  PickObject (Vector2  screenPos) {
		var ray = Camera.main.ScreenPointToRay( screenPos);
		RaycastHit hit = new RaycastHit();
		if( !Physics.Raycast(ray, out hit) )
			return null; // nothing found
		return hit.collider.gameObject;
	}
}

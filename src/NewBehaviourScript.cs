/*
 * Writes saved PlayerPrefs bullet counts, keyed "bullet" plus index, into the TextMesh of each
 * gunNums object.
 */
using UnityEngine;



public class NewBehaviourScript : MonoBehaviour {
	



public GameObject[] gunNums;



	// Use this for initialization
	public void Start () {
		
		
		for(int i = 0; i < gunNums.Length-1;i++)
		{	int x = PlayerPrefs.GetInt("bullet"+i);
			gunNums[i].GetComponent<TextMesh>().text = ""+x;
			
		}
		
	
		
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void OnEnable()
	{
		
		// Runs indices 1 to Length-1, whereas Start runs 0 to Length-2.
		for(int i = 1; i < gunNums.Length;i++)
		{
			int x = PlayerPrefs.GetInt("bullet"+i);
			gunNums[i].GetComponent<TextMesh>().text = ""+x;
			
		}	
	}
	
	
}

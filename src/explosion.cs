/*
 * Removes its object when Die is called; Start does nothing.
 */
using UnityEngine;

[System.Serializable]
public class explosion : MonoBehaviour {


public void Start () {
	
}

public void Die () {
	Destroy(gameObject);
}
}

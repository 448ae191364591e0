/*
 * On trigger contact, reports hits to the GameManager object by message. The ambulence and Player
 * tags send hitAmbulance and hitPlayer. Objects named Baby, waterBaby or Poop send makeExplosion
 * and MinusBaby and are destroyed. GameManager is looked up in Start, before any trigger uses it.
 */
using System;
using UnityEngine;

[Serializable]
public class poopScript : MonoBehaviour
{
	public GameObject gameManager;

	public virtual void Start()
	{
		this.gameManager = GameObject.Find("GameManager");
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "ambulence")
		{
			this.gameManager.SendMessage("hitAmbulance");
		}
		if (other.tag == "Player")
		{
			this.gameManager.SendMessage("hitPlayer");
		}
		if (other.name == "Baby" || other.name == "waterBaby")
		{
			// The Vector3 holds 7, the target's x, and its y plus 2, in that order.
			Vector3 v = new Vector3(7, other.transform.position.x, other.transform.position.y + 2);
			this.gameManager.SendMessage("makeExplosion", v);
			this.gameManager.SendMessage("MinusBaby");
			Destroy(other.gameObject);
		}
		if (other.name == "Poop")
		{
			Vector3 v2 = new Vector3(5, other.transform.position.x, other.transform.position.y + 2);
			this.gameManager.SendMessage("makeExplosion", v2);
			this.gameManager.SendMessage("MinusBaby");
			Destroy(other.gameObject);
		}
	}
}

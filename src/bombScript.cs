/*
 * On trigger contact, reports what was hit to the GameManager object by message. The ambulence and
 * Player tags get explosion-hit messages, and objects named Baby, waterBaby or Poop get an
 * explosion, a MinusBaby message and are destroyed. Start must find GameManager before any trigger
 * fires, because every branch sends through it.
 */
using System;
using UnityEngine;

[Serializable]
public class bombScript : MonoBehaviour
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
			this.gameManager.SendMessage("hitAmbulanceExplosion");
		}
		if (other.tag == "Player")
		{
			this.gameManager.SendMessage("hitPlayerExplosion");
		}
		if (other.name == "Baby" || other.name == "waterBaby")
		{
			// Packs 7, then the target's x, then its y raised by 2 into one Vector3 for
			// makeExplosion.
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

/*
 * Hide sends invincible 1 and Show sends 0 to GameManager, found by name on each call.
 */
using System;
using UnityEngine;

[Serializable]
public class shooterScript : MonoBehaviour
{

	public virtual void Start()
	{
	}

	public virtual void Hide()
	{
		GameObject.Find("GameManager").SendMessage("invincible", 1);
	}

	public virtual void Show()
	{
		GameObject.Find("GameManager").SendMessage("invincible", 0);
	}
}

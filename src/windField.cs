/*
 * Pushes each bullet-tagged rigidbody inside this trigger by (x, y, 0) along its local axes every
 * physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class windField : MonoBehaviour
{
	public float x;

	public float y;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerStay(Collider obj)
	{
		if (obj.tag == "bullet")
		{
			obj.rigidbody.AddRelativeForce(new Vector3(x, y, 0));
		}
	}
}

/*
 * Pushes this object's rigidbody once at start, using the force set on the component.
 */
using System;
using UnityEngine;

[Serializable]
public class addForce : MonoBehaviour
{
	public Vector3 force;

	public virtual void Start()
	{
		rigidbody.AddForce(force);
	}

	public virtual void Update()
	{
	}
}

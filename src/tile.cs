/*
 * Eases the local position toward device tilt times tiltMult, with acceleration y driving x and
 * acceleration x driving y.
 */
using System;
using UnityEngine;

[Serializable]
public class tile : MonoBehaviour
{
	public float tiltMult;

	public Vector3 tiltLerp;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		tiltLerp = Vector3.Lerp(tiltLerp, new Vector3(Input.acceleration.y * tiltMult, Input.acceleration.x * tiltMult), Time.deltaTime * 6);
		transform.localPosition = tiltLerp;
	}
}

/*
 * Handles touches on a screen with a restart button. Each finger-down becomes a ray from the main
 * camera. Hitting an object named restart plays the iris closing animation, then loads scene 1 one
 * second later. Start plays the iris opening, and the handler is subscribed to FingerGestures only
 * while the component is enabled.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class facebookTouchScript : MonoBehaviour
{
	public GameObject paper;

	public GameObject scoreText;

	public GameObject hiscoretext;

	public GameObject iris;

	public virtual GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit = default(RaycastHit);
		// Returns null when the ray hits no collider, which the caller checks before reading the
		// name.
		return (Physics.Raycast(ray, out hit)) ? hit.collider.gameObject : null;
	}

	public virtual IEnumerator wait()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevel(1);
	}

	public virtual void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		GameObject obj = this.PickObject(fingerPos);
		if (obj != null)
		{
			print(obj.name);
			if (obj.name == "restart")
			{
				iris.animation.Play("irisClose");
				StartCoroutine_Auto(wait());
			}
		}
	}

	public virtual void Start()
	{
		iris.animation.Play("irisOpen");
	}

	public virtual void Update()
	{
	}

	public virtual void ShowPaper()
	{
	}

	public virtual void OnDisable()
	{
		FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler(this.FingerGestures_OnFingerDown);
	}

	public virtual void OnEnable()
	{
		FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(this.FingerGestures_OnFingerDown);
	}
}

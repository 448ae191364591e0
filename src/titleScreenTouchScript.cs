/*
 * Runs the title screen. Touches are raycast from the main camera, and hitting start or
 * Leaderboard closes the iris and loads scene 2 or 4 one second later. Escape quits the
 * application. Start resets the time scale, and the touch handler is subscribed only while the
 * component is enabled.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class titleScreenTouchScript : MonoBehaviour
{
	public GameObject paper;

	public GameObject scoreText;

	public GameObject hiscoretext;

	public GameObject iris;

	public virtual GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit = default(RaycastHit);
		// Returns null when nothing is hit, so taps on empty space are ignored.
		return (Physics.Raycast(ray, out hit)) ? hit.collider.gameObject : null;
	}

	public virtual IEnumerator wait(int num)
	{
		yield return new WaitForSeconds(1);
		// WaitForSeconds counts scaled time, so the scene loads only while timeScale is above 0.
		Application.LoadLevel(num);
	}

	public virtual void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		GameObject obj = this.PickObject(fingerPos);
		if (obj != null)
		{
			print(obj.name);
			if (obj.name == "start")
			{
				iris.animation.Play("irisClose");
				StartCoroutine_Auto(wait(2));
			}
			if (obj.name == "Leaderboard")
			{
				iris.animation.Play("irisClose");
				StartCoroutine_Auto(wait(4));
			}
		}
	}

	public virtual void Start()
	{
		// The game may be left from its pause menu, with time stopped; the wait above needs it.
		Time.timeScale = 1;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Application.Quit has no effect when running inside the editor.
			Application.Quit();
		}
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

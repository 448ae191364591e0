/*
 * Drives a results screen. Start writes the saved current score and high score from PlayerPrefs
 * into two text meshes. A finger-down is raycast from the main camera: restart loads scene 2 and
 * Leaderboard loads scene 4, each after the iris closes and one second passes. The touch handler
 * is subscribed only while the component is enabled.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class spinningPaper : MonoBehaviour
{
	public GameObject paper;

	public GameObject scoreText;

	public GameObject hiscoretext;

	public GameObject iris;

	public virtual GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit = default(RaycastHit);
		return (Physics.Raycast(ray, out hit)) ? hit.collider.gameObject : null;
	}

	public virtual IEnumerator wait(int num)
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevel(num);
	}

	public virtual void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		GameObject obj = this.PickObject(fingerPos);
		// The iris closes only for the two buttons, as each loads a scene.
		if (obj != null)
		{
			print(obj.name);
			if (obj.name == "restart")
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
		// A missing key reads as 0, so a first run shows 0 for both scores.
		int score = PlayerPrefs.GetInt("currentScore");
		int hiScore = PlayerPrefs.GetInt("HiScore");
		((TextMesh)scoreText.GetComponent(typeof(TextMesh))).text = "" + score;
		((TextMesh)hiscoretext.GetComponent(typeof(TextMesh))).text = "" + hiScore;
	}

	public virtual void Update()
	{
	}

	public virtual void ShowPaper()
	{
		// Activates the paper together with all of its children.
		paper.SetActiveRecursively(true);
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

/*
 * Makes this object follow one chosen finger. Down, move and stationary events for the finger
 * whose index equals fingerNum place it at the touch point in world space. Lifting that finger
 * parks it far away. Events from other fingers are ignored, though down, up and move still print
 * debug output.
 */
using System;
using UnityEngine;

[Serializable]
public class fingerpoint : MonoBehaviour
{
	public int fingerNum;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnEnable()
	{
		// Each subscription here is undone in OnDisable, so a disabled object stops following
		// touches.
		FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(this.FingerGestures_OnFingerDown);
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
		FingerGestures.OnFingerMove += new FingerGestures.FingerMoveEventHandler(this.FingerGestures_OnFingerMove);
		FingerGestures.OnFingerStationary += new FingerGestures.FingerStationaryEventHandler(this.FingerGestures_OnFingerStationary);
	}

	public virtual void OnDisable()
	{
		FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler(this.FingerGestures_OnFingerDown);
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
		FingerGestures.OnFingerMove -= new FingerGestures.FingerMoveEventHandler(this.FingerGestures_OnFingerMove);
		FingerGestures.OnFingerStationary -= new FingerGestures.FingerStationaryEventHandler(this.FingerGestures_OnFingerStationary);
	}

	public virtual void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		print("down");
		if (fingerIndex == fingerNum)
		{
			// A depth of nearClipPlane + 1 puts the object one unit past the near plane. For
			// example, a near plane of 0.3 places it 1.3 units from the camera.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, Camera.main.nearClipPlane + 1));
		}
	}

	public virtual void FingerGestures_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		print("up");
		if (fingerIndex == fingerNum)
		{
			// Moves the object far out of view instead of disabling it, so it stays subscribed for
			// the next touch.
			transform.position = new Vector3(10000, 100000, 100000);
		}
	}

	public virtual void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
	{
		print(fingerPos);
		if (fingerIndex == fingerNum)
		{
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, Camera.main.nearClipPlane + 1));
		}
	}

	public virtual void FingerGestures_OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime)
	{
		if (fingerIndex == fingerNum)
		{
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, Camera.main.nearClipPlane + 1));
		}
	}
}

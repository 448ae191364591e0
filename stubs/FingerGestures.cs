// Stand-in for the FingerGestures touch plug-in: a component that reads Input's touches every
// frame and raises the static events that the scripts subscribe to. Taps, drags, swipes and
// pinches are recognised from the touches themselves.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerStationaryEventHandler(int fingerIndex, Vector2 fingerPos, float elapsedTime);
	public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void TapEventHandler(Vector2 fingerPos, int tapCount);
	public delegate void DragBeginEventHandler(Vector2 fingerPos, Vector2 startPos);
	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void DragEndEventHandler(Vector2 fingerPos);
	public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void PinchBeginEventHandler(Vector2 fingerPos1, Vector2 fingerPos2);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);
	public delegate void PinchEndEventHandler(Vector2 fingerPos1, Vector2 fingerPos2);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerMoveEventHandler OnFingerMove;
	public static event FingerStationaryEventHandler OnFingerStationary;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerDragEndEventHandler OnFingerDragEnd;
	public static event FingerTapEventHandler OnFingerTap;
	public static event TapEventHandler OnTap;
	public static event DragBeginEventHandler OnDragBegin;
	public static event DragMoveEventHandler OnDragMove;
	public static event DragEndEventHandler OnDragEnd;
	public static event SwipeEventHandler OnSwipe;
	public static event PinchBeginEventHandler OnPinchBegin;
	public static event PinchMoveEventHandler OnPinchMove;
	public static event PinchEndEventHandler OnPinchEnd;

	// Pixels a finger must move before it drags; the longest tap; the shortest, fastest swipe.
	public float moveThreshold = 5;
	public float tapTime = 0.5f;
	public float swipeMinDistance = 50;
	public float swipeMinVelocity = 150;

	class Finger
	{
		public Vector2 start, pos;
		public float startTime;
		public bool dragging, draggingAlone;
	}

	readonly SortedDictionary<int, Finger> fingers = new SortedDictionary<int, Finger>();
	float pinchStart = -1, pinchDistance;
	bool pinching;

	public void Update()
	{
		float now = Time.realtimeSinceStartup;
		Touch[] touches = Input.touches;
		foreach (int id in new List<int>(fingers.Keys))
			if (!Array.Exists(touches, t => t.fingerId == id)) Lift(id, now);
		foreach (Touch t in touches)
		{
			int id = t.fingerId;
			if (!fingers.TryGetValue(id, out Finger f))
			{
				fingers[id] = new Finger { start = t.position, pos = t.position, startTime = now };
				OnFingerDown?.Invoke(id, t.position);
				continue;
			}
			Vector2 delta = t.position - f.pos;
			if (delta.magnitude == 0)
			{
				OnFingerStationary?.Invoke(id, f.pos, now - f.startTime);
				continue;
			}
			f.pos = t.position;
			OnFingerMove?.Invoke(id, f.pos);
			if (!f.dragging && (f.pos - f.start).magnitude > moveThreshold)
			{
				f.dragging = true;
				f.draggingAlone = fingers.Count == 1;
				OnFingerDragBegin?.Invoke(id, f.pos, f.start);
				if (f.draggingAlone) OnDragBegin?.Invoke(f.pos, f.start);
			}
			if (f.dragging) OnFingerDragMove?.Invoke(id, f.pos, delta);
			if (f.draggingAlone) OnDragMove?.Invoke(f.pos, delta);
		}
		Pinch();
	}

	void Lift(int id, float now)
	{
		Finger f = fingers[id];
		if (pinching)
		{
			pinching = false;
			var two = new List<Finger>(fingers.Values);
			OnPinchEnd?.Invoke(two[0].pos, two[1].pos);
		}
		fingers.Remove(id);
		float held = now - f.startTime;
		OnFingerUp?.Invoke(id, f.pos, held);
		if (f.dragging) OnFingerDragEnd?.Invoke(id, f.pos);
		if (f.draggingAlone) OnDragEnd?.Invoke(f.pos);
		Vector2 move = f.pos - f.start;
		float speed = held > 0 ? move.magnitude / held : 0;
		if (move.magnitude >= swipeMinDistance && speed >= swipeMinVelocity)
		{
			SwipeDirection direction = Math.Abs(move.x) >= Math.Abs(move.y) ? (move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left) : (move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
			OnSwipe?.Invoke(f.start, direction, speed);
		}
		else if (!f.dragging && held <= tapTime)
		{
			OnFingerTap?.Invoke(id, f.pos);
			OnTap?.Invoke(f.pos, 1);
		}
	}

	// Two fingers that spread or close pinch; lifting either ends it.
	void Pinch()
	{
		var two = new List<Finger>(fingers.Values);
		if (two.Count != 2)
		{
			pinchStart = -1;
			return;
		}
		float distance = (two[0].pos - two[1].pos).magnitude;
		if (pinchStart < 0) pinchStart = pinchDistance = distance;
		if (!pinching && Math.Abs(distance - pinchStart) > moveThreshold)
		{
			pinching = true;
			OnPinchBegin?.Invoke(two[0].pos, two[1].pos);
		}
		else if (pinching && distance != pinchDistance) OnPinchMove?.Invoke(two[0].pos, two[1].pos, distance - pinchDistance);
		pinchDistance = distance;
	}
}

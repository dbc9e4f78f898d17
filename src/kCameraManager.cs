/*
 * Holds at most one camera transition. StartTransition replaces any current one, and Update adds
 * each frame's Time.deltaTime to its time and drops it once the time reaches the duration; after
 * that, GetCurrentTransition gives null.
 */
using System;
using UnityEngine;

public static class kConstants
{
	public const string LOADER_CAMERA_OBJECT = "LoaderCamera";
}

// A transition from one camera to another for a duration.
[Serializable]
public class TransitionStruct
{
	public Camera fromCamera;
	public Camera toCamera;
	public float duration;
	public float time;
}

[Serializable]
public class kCameraManager : MonoBehaviour
{
	private TransitionStruct currentTransition;

	public virtual void Awake()
	{
		k.cameraManager = this;
	}

	public virtual void StartTransition(Camera fromCamera, Camera toCamera, float duration)
	{
		currentTransition = new TransitionStruct { fromCamera = fromCamera, toCamera = toCamera, duration = duration };
	}

	// The transition in progress, or null.
	public virtual TransitionStruct GetCurrentTransition()
	{
		return currentTransition;
	}

	public virtual void Update()
	{
		if (currentTransition == null) return;
		currentTransition.time += Time.deltaTime;
		// A duration of 0 or less ends the transition on the first Update.
		if (currentTransition.time >= currentTransition.duration) currentTransition = null;
	}
}

using System;
using UnityEngine;

[Serializable]
public class kService : MonoBehaviour
{
	// The camera control that the viewer started with.
	public kCameraControl originalCamera;

	public virtual void Awake()
	{
		k.service = this;
	}

	public virtual kCameraControl GetOriginalCamera()
	{
		return originalCamera;
	}
}

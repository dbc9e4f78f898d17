/*
 * Just before this camera culls, in edit mode as well as play mode, publishes its camera-to-world
 * and world-to-camera matrices as global shader properties; whichever such camera culls next
 * overwrites them.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
[ExecuteInEditMode]
public class pvSceneCameraHelper : MonoBehaviour
{
	public pvSceneCameraHelper() {}
	public virtual void OnPreCull()
	{
		Shader.SetGlobalMatrix("_Camera2World", camera.cameraToWorldMatrix);
		Shader.SetGlobalMatrix("_World2Camera", camera.worldToCameraMatrix);
	}
	public virtual void Main() {}
}

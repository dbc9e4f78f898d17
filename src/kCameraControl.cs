using System;
using UnityEngine;

// The viewer's control of a camera, on the camera's object.
[Serializable]
public class kCameraControl : MonoBehaviour
{
}

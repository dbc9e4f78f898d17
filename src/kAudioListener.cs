using System;
using UnityEngine;

[Serializable]
public class kAudioListener : MonoBehaviour
{
	// The viewer's sound volume, 0 to 1.
	public float volume = 1;
}

using System;
using UnityEngine;

[Serializable]
public class kAnimationPlayer : MonoBehaviour
{
	public bool playing = true;
	public bool controlsVisible = true;

	public virtual void Pause()
	{
		playing = false;
	}

	// Hides the player's controls and leaves it enabled.
	public virtual void HideAndKeepEnabled()
	{
		controlsVisible = false;
	}
}

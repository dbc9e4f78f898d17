/*
 * On each listed platform, enables, disables or destroys chosen behaviours and game objects,
 * optionally including this object, depending on the current quality level. Awake applies the rule
 * once at startup and Update applies it again every frame, so a change of quality level takes
 * effect while running. IsQualityMatch turns each platform's quality filter into a yes or no,
 * which enable uses directly and disable inverts.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class PlatformDependentBehaviour : MonoBehaviour
{
	public RuntimePlatform[] platforms;
	public GameObject[] affectedGameObjects;
	public Behaviour[] affectedBehaviours;
	public PlatformDependentBehaviourEffect effect;
	/// <summary>
	/// qualityFilter is read with the same index as platforms, so entry i is the filter for
	/// platforms[i], and the array needs at least as many entries as platforms.
	/// </summary>
	public PlatformDependentBehaviourQuality[] qualityFilter;
	public bool isThisGameObjectAffected;
	public PlatformDependentBehaviour() 
	{
		platforms = new RuntimePlatform[]{};
		affectedGameObjects = new GameObject[1];
		affectedBehaviours = new Behaviour[1];
		effect = PlatformDependentBehaviourEffect.disable;
		isThisGameObjectAffected = true;
	}

	public virtual void Awake()
	{
		this.DoBehaving();
	}

	public virtual void Update()
	{
		DoBehaving();
	}

	public virtual void DoBehaving()
	{
		int i;
		// If the current platform is listed more than once, the effect is applied once per match
		// with that entry's filter, and the last match decides the final state.
		for(i = 0; i < platforms.Length; i ++)
		{
			if(Application.platform == platforms[i])
			{
				// Affect Behaviour
				int behaviourIndex = 0;
				Behaviour[] vs = affectedBehaviours;
				int behavioursLength;
				for(behavioursLength = vs.Length; behaviourIndex < behavioursLength; behaviourIndex ++)
				{
					// Destroyed entries compare as null afterwards, so this check skips them on
					// later frames.
					if(vs[behaviourIndex])
					{
						if(effect == PlatformDependentBehaviourEffect.enable)
						{
							vs[behaviourIndex].enabled = IsQualityMatch(qualityFilter[i]);
						}
						else if(effect == PlatformDependentBehaviourEffect.disable)
						{
							vs[behaviourIndex].enabled = !IsQualityMatch(qualityFilter[i]);
						}
						else if(effect == PlatformDependentBehaviourEffect.destroy)
						{
							DestroyImmediate(vs[behaviourIndex]);
						}
					}
				}
				
				// Affect Object && Add This if fit
				GameObject[] gameObjects = affectedGameObjects;
				if(isThisGameObjectAffected)
				{
					// The result is a new array, so affectedGameObjects itself is unchanged; with
					// destroy, this object is removed along with the others.
					gameObjects = (GameObject[]) RuntimeServices.AddArrays(typeof(GameObject), gameObjects, new GameObject[]{gameObject});
				}
				int gameObjectIndex = 0;
				GameObject[] go = gameObjects;
				int gameObjectLength;
				for(gameObjectLength = go.Length; gameObjectIndex < gameObjectLength; gameObjectIndex ++)
				{
					if(go[gameObjectIndex])
					{
						if(effect == PlatformDependentBehaviourEffect.enable)
						{
							go[gameObjectIndex].SetActive(IsQualityMatch(qualityFilter[i]));
						}
						else if(effect == PlatformDependentBehaviourEffect.disable)
						{
							go[gameObjectIndex].SetActive(!IsQualityMatch(qualityFilter[i]));
						}
						else if(effect == PlatformDependentBehaviourEffect.destroy)
						{
							DestroyImmediate(go[gameObjectIndex]);
						}
					}
				}
			}
		}
	}
	public virtual bool IsQualityMatch( PlatformDependentBehaviourQuality q)
	{
		bool isMatch = true;
		if(q == PlatformDependentBehaviourQuality.mediumAndHigh)
		{
			// Levels are matched by index: 1 counts as low, 3 as medium and 5 as high, and any
			// other level matches only the all filter. For example, level 3 matches medium,
			// mediumAndLow and mediumAndHigh but not high.
			isMatch = (QualitySettings.GetQualityLevel() == 5)? true : (QualitySettings.GetQualityLevel() == 3);
		}
		else if(q == PlatformDependentBehaviourQuality.mediumAndLow)
		{
			isMatch = (QualitySettings.GetQualityLevel() == 1)? true : (QualitySettings.GetQualityLevel() == 3);
		}
		else if(q == PlatformDependentBehaviourQuality.medium)
		{
			isMatch = QualitySettings.GetQualityLevel() == 3;
		}
		else if(q == PlatformDependentBehaviourQuality.high)
		{
			isMatch = QualitySettings.GetQualityLevel() == 5;
		}
		else if(q == PlatformDependentBehaviourQuality.low)
		{
			isMatch = QualitySettings.GetQualityLevel() == 1;
		}
		return isMatch;
	}
	public virtual void Main() {}
}

public enum PlatformDependentBehaviourEffect
{
	enable,
	disable,
	destroy
}

// all filters nothing: IsQualityMatch counts it as a match at every level.
public enum PlatformDependentBehaviourQuality
{
	all,
	low,
	medium,
	high,
	mediumAndLow,
	mediumAndHigh
}

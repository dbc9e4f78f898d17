using System;
using UnityEngine;

// The levels are the engine's quality indices.
public enum PerformanceLevel
{
	Low = 1,
	Medium = 3,
	High = 5
}

[Serializable]
public class kPerformance : MonoBehaviour
{
	public virtual void Awake()
	{
		k.performance = this;
	}

	public virtual void SetLevel(PerformanceLevel level)
	{
		QualitySettings.SetQualityLevel((int)level);
	}
}

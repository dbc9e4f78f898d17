/*
 * Colours this object's materials, and optionally its children's, between colorA and colorB
 * according to the distance between two transforms. Update recomputes the distance and blend
 * factor each frame and writes the same colour into the named property of every material it finds.
 * OnDrawGizmosSelected only refreshes currentDistance for display in the editor.
 */
using System;
using UnityEngine;

[Serializable]
public class LerpColorByObjectsDistance : MonoBehaviour
{
	public float minDistance;
	public float maxDistance;
	/// <summary>
	/// Only OnDrawGizmosSelected writes this, so it shows the distance while the object is selected
	/// in the editor.
	/// </summary>
	public float currentDistance;
	public UnityEngine.Transform transformA;
	public UnityEngine.Transform transformB;
	public UnityEngine.Color32 colorA;
	public UnityEngine.Color32 colorB;
	public string colorPropertyName;
	public bool includeChildren;
	private UnityEngine.Renderer[] renderers;
	private float dis;
	private float lerp;
	
	public LerpColorByObjectsDistance()
	{
		minDistance = 1;
		maxDistance = 100;
		colorA = (UnityEngine.Color32)UnityEngine.Color.black;
		colorB = (UnityEngine.Color32)UnityEngine.Color.white;
		colorPropertyName = "_Color";
	}
	
	public virtual void OnDrawGizmosSelected()
	{
		if (transformA && transformB)
		{
			currentDistance = dis = UnityEngine.Vector3.Distance(transformA.position, transformB.position);
		}
	}
	
	public virtual void Update()
	{
		if (transformA && transformB)
		{
			dis = UnityEngine.Vector3.Distance(transformA.position, transformB.position);
			// Maps minDistance to 0 and maxDistance to 1; with the defaults of 1 and 100, a
			// distance of 50.5 gives 0.5. Color.Lerp clamps this factor, so any distance below
			// minDistance gives colorA and any distance above maxDistance gives colorB.
			lerp = (dis - minDistance) / (maxDistance - minDistance);
			if (includeChildren)
			{
				// Renderers are looked up again every frame; GetComponentsInChildren also returns
				// a Renderer on this object itself.
				renderers = GetComponentsInChildren<Renderer>();
			}
			else
			{
				renderers = new UnityEngine.Renderer[]{GetComponent<Renderer>()};
			}
			int materialIndex;
			UnityEngine.Material[] materials;
			int materialCount;
			int rendererIndex = 0;
			UnityEngine.Renderer[] rendererList = renderers;
			int rendererCount = rendererList.Length;
			while (rendererIndex < rendererCount)
			{
				materialIndex = 0;
				materials = rendererList[rendererIndex].materials;
				materialCount = materials.Length;
				while (materialIndex < materialCount)
				{
					materials[materialIndex].SetColor(colorPropertyName, UnityEngine.Color.Lerp(colorA, colorB, lerp));
					materialIndex++;
				}
				rendererIndex++;
			}
		}
	}
}

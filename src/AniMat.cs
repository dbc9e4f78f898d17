/*
 * Drives material properties from 32 serialized Vector4 slots. UpdateMaterialPropertyArray copies
 * the numbered fields into AniMatCurveArray. UpdatePropertyValues then walks
 * AniMatCurveControlItems: for each item it reads the slot named by curveID and writes it into one
 * material of this object's Renderer, in the way the item's mode selects. Update runs both steps
 * every frame, and OnDrawGizmos runs them in the editor while the component is enabled.
 * RemoveItemFromList rebuilds the item array without one entry.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Binds one curve slot to a named material property; of its fields, AniMat reads only curveID,
/// materialID, materialPropertyName, AniMatCurveEnabled and materialPropertyTypeActiveItem.
/// </summary>
[Serializable]
public class MaterialPropertyControlItem
{
	/// <summary>
	/// Index into AniMatCurveArray; it must lie in 0 to 31 or UpdatePropertyValues throws
	/// IndexOutOfRangeException.
	/// </summary>
	public int curveID;
	/// <summary>
	/// Index into the Renderer's material list, so it must be below that list's length.
	/// </summary>
	public int materialID;
	public string AniMatCurveComment;
	public string materialPropertyName;
	/// <summary>
	/// When false, UpdatePropertyValues skips the item and the property keeps whatever value it
	/// last had.
	/// </summary>
	public bool AniMatCurveEnabled;
	public string materialPropertyType;
	/// <summary>
	/// Selects how the slot's four components are written, using modes 0 to 6 as handled in
	/// UpdatePropertyValues; any other value writes nothing.
	/// </summary>
	public int materialPropertyPropActiveItem;
	public int materialPropertyTypeActiveItem;
	
	public MaterialPropertyControlItem()
	{
		AniMatCurveComment = string.Empty;
		materialPropertyName = string.Empty;
		// New items start enabled, so they take effect on the next update.
		AniMatCurveEnabled = true;
		materialPropertyType = string.Empty;
	}
}

[Serializable]
public class AniMat : MonoBehaviour
{
	public UnityEngine.Vector4 AniMatCurve00;
	public UnityEngine.Vector4 AniMatCurve01;
	public UnityEngine.Vector4 AniMatCurve02;
	public UnityEngine.Vector4 AniMatCurve03;
	public UnityEngine.Vector4 AniMatCurve04;
	public UnityEngine.Vector4 AniMatCurve05;
	public UnityEngine.Vector4 AniMatCurve06;
	public UnityEngine.Vector4 AniMatCurve07;
	public UnityEngine.Vector4 AniMatCurve08;
	public UnityEngine.Vector4 AniMatCurve09;
	public UnityEngine.Vector4 AniMatCurve10;
	public UnityEngine.Vector4 AniMatCurve11;
	public UnityEngine.Vector4 AniMatCurve12;
	public UnityEngine.Vector4 AniMatCurve13;
	public UnityEngine.Vector4 AniMatCurve14;
	public UnityEngine.Vector4 AniMatCurve15;
	public UnityEngine.Vector4 AniMatCurve16;
	public UnityEngine.Vector4 AniMatCurve17;
	public UnityEngine.Vector4 AniMatCurve18;
	public UnityEngine.Vector4 AniMatCurve19;
	public UnityEngine.Vector4 AniMatCurve20;
	public UnityEngine.Vector4 AniMatCurve21;
	public UnityEngine.Vector4 AniMatCurve22;
	public UnityEngine.Vector4 AniMatCurve23;
	public UnityEngine.Vector4 AniMatCurve24;
	public UnityEngine.Vector4 AniMatCurve25;
	public UnityEngine.Vector4 AniMatCurve26;
	public UnityEngine.Vector4 AniMatCurve27;
	public UnityEngine.Vector4 AniMatCurve28;
	public UnityEngine.Vector4 AniMatCurve29;
	public UnityEngine.Vector4 AniMatCurve30;
	public UnityEngine.Vector4 AniMatCurve31;
	/// <summary>
	/// Mirrors the 32 numbered fields so that a slot can be picked by its integer curveID; it must
	/// keep at least 32 elements.
	/// </summary>
	public UnityEngine.Vector4[] AniMatCurveArray;
	public int AniMatCurveCount;
	public MaterialPropertyControlItem[] AniMatCurveControlItems;
	
	public AniMat()
	{
		AniMatCurveArray = new UnityEngine.Vector4[32];
		AniMatCurveCount = 32;
		AniMatCurveControlItems = new MaterialPropertyControlItem[0];
	}
	
	public virtual void Awake()
	{
		UpdateMaterialPropertyArray();
	}
	
	public virtual void OnEnable()
	{
		UpdateMaterialPropertyArray();
	}
	
	/// <summary>
	/// The array is refreshed first, so the values written reflect this frame's field values rather
	/// than the previous frame's.
	/// </summary>
	public virtual void Update()
	{
		UpdateMaterialPropertyArray();
		UpdatePropertyValues();
	}
	
	public virtual void OnDrawGizmos()
	{
		// OnDrawGizmos is called by the editor while it draws the scene view, so bindings also
		// apply outside play mode; the enabled check keeps a disabled component from writing.
		if (enabled)
		{
			UpdateMaterialPropertyArray();
			UpdatePropertyValues();
		}
	}
	
	public virtual void UpdatePropertyValues()
	{
		UnityEngine.Material[] materials = null;
		// In play mode Renderer.materials hands out per-renderer material instances, so changes
		// stay on this object. In edit mode sharedMaterials is used, so changes go to the material
		// assets themselves and reach every object that shares them.
		if (Application.isPlaying)
		{
			materials = gameObject.GetComponent<Renderer>().materials;
		}
		else
		{
			materials = gameObject.GetComponent<Renderer>().sharedMaterials;
		}
		UnityEngine.Color32 color32 = default(UnityEngine.Color32);
		for (int i = 0; i < AniMatCurveControlItems.Length; i++)
		{
			if (AniMatCurveControlItems[i].AniMatCurveEnabled)
			{
				int curveID = AniMatCurveControlItems[i].curveID;
				int materialPropertyTypeActiveItem = AniMatCurveControlItems[i].materialPropertyTypeActiveItem;
				// Mode 0 writes x, y, z and w as r, g, b and a.
				if (materialPropertyTypeActiveItem == 0)
				{
					materials[AniMatCurveControlItems[i].materialID].SetColor(AniMatCurveControlItems[i].materialPropertyName, new UnityEngine.Color(AniMatCurveArray[curveID].x, AniMatCurveArray[curveID].y, AniMatCurveArray[curveID].z, AniMatCurveArray[curveID].w));
				}
				else if (materialPropertyTypeActiveItem == 1)
				{
					// Mode 1 replaces only r, g and b. The current alpha is read back through
					// Color32, which clamps it to 0..1 and quantizes it to steps of 1/255, so an
					// alpha of 1.5 comes back as 1.0.
					color32 = (UnityEngine.Color32)materials[AniMatCurveControlItems[i].materialID].GetColor(AniMatCurveControlItems[i].materialPropertyName);
					materials[AniMatCurveControlItems[i].materialID].SetColor(AniMatCurveControlItems[i].materialPropertyName, new UnityEngine.Color(AniMatCurveArray[curveID].x, AniMatCurveArray[curveID].y, AniMatCurveArray[curveID].z, color32.a / 255f));
				}
				else if (materialPropertyTypeActiveItem == 2)
				{
					// Mode 2 keeps r, g and b, with the same clamping and quantizing, and writes
					// only w as the alpha.
					color32 = (UnityEngine.Color32)materials[AniMatCurveControlItems[i].materialID].GetColor(AniMatCurveControlItems[i].materialPropertyName);
					materials[AniMatCurveControlItems[i].materialID].SetColor(AniMatCurveControlItems[i].materialPropertyName, new UnityEngine.Color(color32.r / 255f, color32.g / 255f, color32.b / 255f, AniMatCurveArray[curveID].w));
				}
				else if (materialPropertyTypeActiveItem == 3)
				{
					// Mode 3 sets texture tiling from x and y and texture offset from z and w.
					materials[AniMatCurveControlItems[i].materialID].SetTextureScale(AniMatCurveControlItems[i].materialPropertyName, new UnityEngine.Vector2(AniMatCurveArray[curveID].x, AniMatCurveArray[curveID].y));
					materials[AniMatCurveControlItems[i].materialID].SetTextureOffset(AniMatCurveControlItems[i].materialPropertyName, new UnityEngine.Vector2(AniMatCurveArray[curveID].z, AniMatCurveArray[curveID].w));
				}
				else if (materialPropertyTypeActiveItem == 4)
				{
					// Mode 4 is the tiling half of mode 3 on its own.
					materials[AniMatCurveControlItems[i].materialID].SetTextureScale(AniMatCurveControlItems[i].materialPropertyName, new UnityEngine.Vector2(AniMatCurveArray[curveID].x, AniMatCurveArray[curveID].y));
				}
				else if (materialPropertyTypeActiveItem == 5)
				{
					// Mode 5 is the offset half, still taken from z and w.
					materials[AniMatCurveControlItems[i].materialID].SetTextureOffset(AniMatCurveControlItems[i].materialPropertyName, new UnityEngine.Vector2(AniMatCurveArray[curveID].z, AniMatCurveArray[curveID].w));
				}
				else if (materialPropertyTypeActiveItem == 6)
				{
					// Mode 6 writes x as a float property and ignores y, z and w.
					materials[AniMatCurveControlItems[i].materialID].SetFloat(AniMatCurveControlItems[i].materialPropertyName, AniMatCurveArray[curveID].x);
				}
			}
		}
	}
	
	/// <summary>
	/// Copies each numbered field into the same index of the array, so AniMatCurve07 becomes slot
	/// 7; adding a slot needs a new field, a new line here and a larger array.
	/// </summary>
	public virtual void UpdateMaterialPropertyArray()
	{
		AniMatCurveArray[0] = AniMatCurve00;
		AniMatCurveArray[1] = AniMatCurve01;
		AniMatCurveArray[2] = AniMatCurve02;
		AniMatCurveArray[3] = AniMatCurve03;
		AniMatCurveArray[4] = AniMatCurve04;
		AniMatCurveArray[5] = AniMatCurve05;
		AniMatCurveArray[6] = AniMatCurve06;
		AniMatCurveArray[7] = AniMatCurve07;
		AniMatCurveArray[8] = AniMatCurve08;
		AniMatCurveArray[9] = AniMatCurve09;
		AniMatCurveArray[10] = AniMatCurve10;
		AniMatCurveArray[11] = AniMatCurve11;
		AniMatCurveArray[12] = AniMatCurve12;
		AniMatCurveArray[13] = AniMatCurve13;
		AniMatCurveArray[14] = AniMatCurve14;
		AniMatCurveArray[15] = AniMatCurve15;
		AniMatCurveArray[16] = AniMatCurve16;
		AniMatCurveArray[17] = AniMatCurve17;
		AniMatCurveArray[18] = AniMatCurve18;
		AniMatCurveArray[19] = AniMatCurve19;
		AniMatCurveArray[20] = AniMatCurve20;
		AniMatCurveArray[21] = AniMatCurve21;
		AniMatCurveArray[22] = AniMatCurve22;
		AniMatCurveArray[23] = AniMatCurve23;
		AniMatCurveArray[24] = AniMatCurve24;
		AniMatCurveArray[25] = AniMatCurve25;
		AniMatCurveArray[26] = AniMatCurve26;
		AniMatCurveArray[27] = AniMatCurve27;
		AniMatCurveArray[28] = AniMatCurve28;
		AniMatCurveArray[29] = AniMatCurve29;
		AniMatCurveArray[30] = AniMatCurve30;
		AniMatCurveArray[31] = AniMatCurve31;
	}
	
	/// <summary>
	/// Builds a new array holding every item except index i, in the original order; if i is out of
	/// range, all items are kept but the array is still replaced by a fresh copy. Each kept item is
	/// appended by concatenating a one-element array, so the work grows with the square of the item
	/// count.
	/// </summary>
	public virtual void RemoveItemFromList(int i)
	{
		MaterialPropertyControlItem[] materialPropertyControlItems = new MaterialPropertyControlItem[0];
		for (int j = 0; j < AniMatCurveControlItems.Length; j++)
		{
			if (j != i)
			{
				materialPropertyControlItems = (MaterialPropertyControlItem[])RuntimeServices.AddArrays(typeof(MaterialPropertyControlItem), materialPropertyControlItems, new MaterialPropertyControlItem[]{AniMatCurveControlItems[j]});
			}
		}
		AniMatCurveControlItems = materialPropertyControlItems;
	}
}

/*
 * Records and restores per-object state in an array of snapshots set up in the inspector. Each
 * SnapshotStruct names one gameObject. CaptureSnapshot copies that object's local transform,
 * active flag and renderer materials into the entry, and RestoreSnapshot writes back one of those
 * three parts, chosen by a string.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class SnapshotStruct 
{
	public string timeStamp;
	public string description;
	public int id;
	public GameObject gameObject;
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scale;
	public bool state;
	public Material[] materials;
	public SnapshotStruct() 
	{
		timeStamp = string.Empty;
		description = string.Empty;
		position = Vector3.zero;
		rotation = Quaternion.identity;
		scale = Vector3.one;
		state = true;
		materials = new Material[]{};
	}
}
[System.Serializable]
public class SelectionSnapshots : MonoBehaviour
{	
	public SnapshotStruct[] snapshots;
	public SnapshotStruct[] snapshotsBackup;
	public SelectionSnapshots() 
	{
		snapshots = new SnapshotStruct[]{};		
		snapshotsBackup = new SnapshotStruct[]{};
		captureButtonLabels = new string[]{"Original", "Lightmap setting", "Special Button", "Play Mode"};
	}
	[HideInInspector]
	public string[] captureButtonLabels;

	public virtual void CaptureSnapshot(int i)
	{
		// i must be a valid index and the entry's gameObject must be set. The entry is updated in
		// place because SnapshotStruct is a class.
		SnapshotStruct s = snapshots[i];
		s.position = s.gameObject.transform.localPosition;
		s.rotation = s.gameObject.transform.localRotation;
		s.scale = s.gameObject.transform.localScale;
		s.state = s.gameObject.activeSelf;
		// Without a Renderer, the materials array from the previous capture is kept.
		if(s.gameObject.GetComponent<Renderer>()) s.materials = s.gameObject.GetComponent<Renderer>().sharedMaterials;
	}

	public virtual void RestoreSnapshot(int i, string t)
	{
		SnapshotStruct s = snapshots[i];
		// The accepted values are "transform", "state" and "materials"; any other string restores
		// nothing.
		if(t == "transform")
		{
			s.gameObject.transform.localPosition = s.position;
			s.gameObject.transform.localRotation = s.rotation;
			s.gameObject.transform.localScale = s.scale;
		}
		else if(t == "state")
		{
			s.gameObject.SetActive(s.state);
		}
		else if(t == "materials")
		{
			if(s.gameObject.GetComponent<Renderer>())
			{
				Renderer r = s.gameObject.GetComponent<Renderer>();
				r.sharedMaterials = s.materials;
			}
		}
	}
}

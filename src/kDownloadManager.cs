/*
 * Wraps one WWW request per DownloadStruct, and the request starts in the constructor.
 * kDownloadManager registers itself in Awake and creates the downloads, and callers step
 * WaitForDownload before reading error, text or GetTexture.
 */
using System;
using System.Collections;
using UnityEngine;

// One download; error is null or empty on success.
[Serializable]
public class DownloadStruct
{
	public WWW www;

	public DownloadStruct(string url)
	{
		www = new WWW(url);
	}

	public string error { get { return www.error; } }

	public string text { get { return www.text; } }

	public IEnumerator WaitForDownload()
	{
		while (!www.isDone) yield return null;
	}

	public Texture2D GetTexture()
	{
		return www.texture;
	}
}

[Serializable]
public class kDownloadManager : MonoBehaviour
{
	public virtual void Awake()
	{
		k.downloadManager = this;
	}

	public virtual DownloadStruct CreateDownload(string url)
	{
		return new DownloadStruct(url);
	}
}

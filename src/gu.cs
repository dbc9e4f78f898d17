/*
 * Opens store pages for application ids by appending the id to ANDROID_PREFIX and passing the
 * resulting URL to Application.OpenURL. Every OpenPlay variant ends in OpenStorePage, which has
 * one overload for a plain string and one for an argument array.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class gu : MonoBehaviour
{
	private string ANDROID_PREFIX;
	private string IOS_PREFIX;
	private string IOS_POSTFIX;
	private string ELNONO3DANDROID;
	private string ELNONO3DIOS;
	public string bundleIdentifier;
	public string iosIdentifier;
	public string libraryURL;
	public string moreAppAndroid;
	public string moreAppIos;
	public gu() { ANDROID_PREFIX = "market://details?id=com.quanovex."; IOS_PREFIX = "https://itunes.apple.com/app/id"; IOS_POSTFIX = string.Empty; ELNONO3DANDROID = "elnono3dviewer"; ELNONO3DIOS = "1064850237"; bundleIdentifier = string.Empty; iosIdentifier = string.Empty; libraryURL = string.Empty; moreAppAndroid = string.Empty; moreAppIos = string.Empty; }

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OpenPlayAndroid()
	{
		// Both fixed ids go through OpenStorePage, so each is appended to the same Android prefix.
		OpenStorePage(ELNONO3DANDROID);
	}

	public virtual void OpenPlayIos()
	{
		OpenStorePage(ELNONO3DIOS);
	}

	public virtual void OpenPlay(object[] @params)
	{
		// Only @params[0] is used, and an empty array throws IndexOutOfRangeException.
		OpenStorePage(@params);
	}

	public virtual void OpenPlay(string id)
	{
		Debug.Log(id + "Hahó");
		OpenStorePage(id);
	}

	public virtual void OpenStorePage(object[] @params)
	{
		string ios = ((IOS_PREFIX + @params[0]) + IOS_POSTFIX);
		string android = (ANDROID_PREFIX + @params[0]);
		// Only the Android URL is opened.
		Application.OpenURL(android);
	}

	public virtual void OpenStorePage(string id)
	{
		string ios = ((IOS_PREFIX + id) + IOS_POSTFIX);
		string android = (ANDROID_PREFIX + id);
		Application.OpenURL(android);
	}

	public virtual void Main()
	{
	}
}

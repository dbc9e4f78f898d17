/*
 * Turns the running scene into a quit screen and then quits the application. DoQuitScreen keeps
 * the quit panel that fits the current orientation, freezes autorotation, hides every root object
 * except "EventSystem", shows this object with its camera and children, schedules the other roots
 * for destruction and starts a countdown. Update counts timeout down. DoQuitScreenAction opens a
 * page for the chosen action before quitting, or only quits when the countdown runs out.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class QuitScreenCleaner : MonoBehaviour
{	
	private bool countdown;
	public float timeout;
	private string ANDROID_PREFIX;
	private string IOS_PREFIX;
	private string IOS_POSTFIX;
	public string bundleIdentifier;
	public string iosIdentifier;
	public string moreAppAndroid;
	public string moreAppIos;
	public string library;
	public GameObject portraitQuit;
	public GameObject landscapeQuit;
	/// <summary>
	/// timeout is in seconds, so the default of 5 quits about five seconds after DoQuitScreen
	/// unless an action comes first.
	/// </summary>
	public QuitScreenCleaner() { timeout = 5; ANDROID_PREFIX = "market://details?id=com.quanovex."; IOS_PREFIX = "https://itunes.apple.com/app/id"; IOS_POSTFIX = string.Empty; bundleIdentifier = "humanmale"; iosIdentifier = "id1064850237?mt=8"; moreAppAndroid = "elnono3dviewer"; moreAppIos = "id1064850237?mt=8"; library = "http://www.galvodex.com/lexikon.php?cmd=getlist&let=7&active_menu=3d"; }

	public virtual void DoQuitScreen()
	{
		if(Screen.orientation == ScreenOrientation.LandscapeRight || Screen.orientation == ScreenOrientation.LandscapeLeft)
		{
			Destroy(portraitQuit, 0f);
		}
		else
		{
			Destroy(landscapeQuit, 0f);
		}
		// With all four autorotate flags off the screen stays in its current orientation, so the
		// panel kept above continues to match it.
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Transform[] transformArray = (Transform[]) UnityEngine.Object.FindObjectsOfType(typeof(Transform));
		GameObject[] objectsToDestroy = new GameObject[]{};
		int i = 0;
		for(int rootArrayLength = transformArray.Length; i < rootArrayLength; i++)
		{
			// Only root transforms are collected, because deactivating or destroying a root takes
			// its whole hierarchy with it.
			if(!transformArray[i].parent)
			{
				objectsToDestroy = (GameObject[]) RuntimeServices.AddArrays(typeof(GameObject), objectsToDestroy, new GameObject[]{transformArray[i].gameObject});
				if(transformArray[i].gameObject.name != "EventSystem")
					transformArray[i].gameObject.SetActive(false);
			}
		}
		// This object is reactivated after the loop because it may itself be a root that the loop
		// deactivated.
		gameObject.SetActive(true);
		camera.enabled = true;
		IEnumerator enumerator1 = UnityRuntimeServices.GetEnumerator(transform);
		Transform child;
		while(enumerator1.MoveNext())
		{
			object current = enumerator1.Current;
			if(!(current is Transform))
				current = RuntimeServices.Coerce(current, typeof(Transform));
			child = (Transform) current;
			child.gameObject.SetActive(true);
			UnityRuntimeServices.Update(enumerator1, child);
		}
		int i2 = 0;
		GameObject[] gameObjectArray = objectsToDestroy;
		for(int objectArrayLength = gameObjectArray.Length; i2 < objectArrayLength; i2++)
		{
			if(gameObjectArray[i2] != gameObject && gameObjectArray[i2].name != "EventSystem")
			{
				Destroy(gameObjectArray[i2], 0.1f);
			}
		}
		countdown = true;
	}

	public virtual void Update()
	{
		if(countdown)
		{
			timeout -= Time.deltaTime;
			if(timeout <= 0)
			{
				countdown = false;
				// "timeOut" matches none of the branches in DoQuitScreenAction, so on timeout the
				// application only quits.
				DoQuitScreenAction("timeOut");
			}
		}
	}

	public virtual void DoQuitScreenAction(string action)
	{
		if(action == "rate_app")
		{
			// Only the Android-prefixed URL is opened; the iOS one is written to the log.
			Application.OpenURL(ANDROID_PREFIX + bundleIdentifier);
			Debug.Log((IOS_PREFIX + iosIdentifier) + IOS_POSTFIX);
		}
		else if(action == "see_more")
		{
			Application.OpenURL(ANDROID_PREFIX + moreAppAndroid);
			Debug.Log((IOS_PREFIX + moreAppIos) + IOS_POSTFIX);
		}
		else if(action == "visit_us")
		{
			Application.OpenURL(library);
			Debug.Log("Opening " + library);
		}
		Debug.Log("I guess i die");
		Application.Quit();
	}

	public virtual void Main() {}
}

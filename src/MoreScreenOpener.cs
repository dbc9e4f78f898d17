/*
 * Shows or hides a secondary screen prefab and switches the rest of the scene's interface off or
 * back on around it. Awake records the screen's longer side as originalScreenWidth and its shorter
 * side as originalScreenHeight. Each OpenCloseMoreScreen call reapplies that resolution in the
 * current orientation and passes the same pair to the prefab's FakeApp. Update switches between
 * the portrait and landscape holders every frame. The object[] overload restores, when closing,
 * the GUI object and volume it saved when opening, so an open call should come before its close.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MoreScreenOpener : MonoBehaviour
{
	public GameObject moreScreenPrefab;

	public GameObject holderPortrait;

	public GameObject holderLandscape;

	private bool isOpen;

	private int originalScreenWidth;

	private int originalScreenHeight;

	/// <summary>
	/// Holds the GUI object that was deactivated on opening, because GameObject.Find does not
	/// return inactive objects and could not locate it again on closing.
	/// </summary>
	private UnityEngine.GameObject hiddenGUI;

	/// <summary>
	/// Listener volume saved on opening and restored on closing; it stays 1 if a close comes
	/// without an earlier open.
	/// </summary>
	private float volumeBeforeOpen = 1f;

	public virtual void Awake()
	{
		// Stores the sizes regardless of starting orientation: a 1080 by 1920 portrait screen and
		// a 1920 by 1080 landscape screen both record 1920 and 1080.
		if (UnityEngine.Screen.width > UnityEngine.Screen.height)
		{
			originalScreenWidth = UnityEngine.Screen.width;
			originalScreenHeight = UnityEngine.Screen.height;
		}
		else
		{
			originalScreenWidth = UnityEngine.Screen.height;
			originalScreenHeight = UnityEngine.Screen.width;
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Any orientation other than the two landscape ones, including face up and face down, is
		// treated as portrait.
		if ((UnityEngine.Screen.orientation == ScreenOrientation.LandscapeLeft) || 
			(UnityEngine.Screen.orientation == ScreenOrientation.LandscapeRight))
		{
			holderPortrait.SetActive(false);
			holderLandscape.SetActive(true);
		}
		else
		{
			holderLandscape.SetActive(false);
			holderPortrait.SetActive(true);
		}
	}

	public virtual void OpenCloseMoreScreen(object[] _params)
	{
		// Keeps the recorded long side along the currently wider axis; with 1920 and 1080 stored,
		// a portrait screen gets 1080 by 1920.
		if (UnityEngine.Screen.width > UnityEngine.Screen.height)
			UnityEngine.Screen.SetResolution(originalScreenWidth, originalScreenHeight, true);
		else
			UnityEngine.Screen.SetResolution(originalScreenHeight, originalScreenWidth, true);
		k.performance.SetLevel(PerformanceLevel.High);
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("GUI");
		// _params[0] decides the direction: true opens, and any other value closes.
		if (RuntimeServices.EqualityOperator(_params[0], true))
		{
			kAnimationPlayer kAnimationPlayer = (kAnimationPlayer)UnityEngine.Object.FindObjectOfType(typeof(kAnimationPlayer));
			if (kAnimationPlayer)
			{
				kAnimationPlayer.Pause();
				kAnimationPlayer.HideAndKeepEnabled();
				kAnimationPlayer.enabled = false;
			}
			kAudioListener kAudioListener = (kAudioListener)UnityEngine.Object.FindObjectOfType(typeof(kAudioListener));
			if (kAudioListener)
			{
				volumeBeforeOpen = kAudioListener.volume;
				// Lerp with t = 1 returns the end value, so the volume becomes 0.
				kAudioListener.volume = UnityEngine.Mathf.Lerp(kAudioListener.volume, 0f, 1f);
			}
			if (gameObject)
			{
				hiddenGUI = gameObject;
				gameObject.SetActive(false);
			}
			isOpen = true;
		}
		else
		{
			if (hiddenGUI)
			{
				// When this method hid the GUI, it can only be found again through hiddenGUI;
				// otherwise the object found by name above is used.
				gameObject = hiddenGUI;
				gameObject.SetActive(true);
			}
			kAnimationPlayer kAnimationPlayer = (kAnimationPlayer)UnityEngine.Object.FindObjectOfType(typeof(kAnimationPlayer));
			if (kAnimationPlayer)
			{
				kAnimationPlayer.enabled = true;
			}
			kAudioListener kAudioListener = (kAudioListener)UnityEngine.Object.FindObjectOfType(typeof(kAudioListener));
			if (kAudioListener)
			{
				kAudioListener.volume = volumeBeforeOpen;
			}
			StartCoroutine(((kControlBar)gameObject.GetComponent(typeof(kControlBar))).Show());
			StartCoroutine(((kToolBar)gameObject.GetComponent(typeof(kToolBar))).Show());
			((kMenuButtonBar)gameObject.GetComponent(typeof(kMenuButtonBar))).Show();
			((EventGUI)UnityEngine.GameObject.Find("eventGUI").GetComponent(typeof(EventGUI))).Show();
			isOpen = false;
		}
		// UnboxBoolean expects _params[0] to hold a bool.
		moreScreenPrefab.SetActive(RuntimeServices.UnboxBoolean(_params[0]));
		((FakeApp)moreScreenPrefab.GetComponent(typeof(FakeApp))).SetScreenSize(originalScreenWidth, originalScreenHeight);
	}

	public virtual void OpenCloseMoreScreen(bool b)
	{
		if (UnityEngine.Screen.width > UnityEngine.Screen.height)
			UnityEngine.Screen.SetResolution(originalScreenWidth, originalScreenHeight, true);
		else
			UnityEngine.Screen.SetResolution(originalScreenHeight, originalScreenWidth, true);
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("GUI");
		// This overload hides the GUI components one by one and leaves the GUI object, the
		// animation player and the volume as they are.
		if (b)
		{
			((kControlBar)gameObject.GetComponent(typeof(kControlBar))).Hide();
			((kToolBar)gameObject.GetComponent(typeof(kToolBar))).Hide();
			((kMenuButtonBar)gameObject.GetComponent(typeof(kMenuButtonBar))).Hide();
			((kInfoPage)gameObject.GetComponent(typeof(kInfoPage))).Hide();
			((kSettingsPage)gameObject.GetComponent(typeof(kSettingsPage))).Hide();
			((kHelpPage)gameObject.GetComponent(typeof(kHelpPage))).Hide();
			((kPopupMenu)gameObject.GetComponent(typeof(kPopupMenu))).Hide();
			((kWatermark)gameObject.GetComponent(typeof(kWatermark))).enabled = false;
			isOpen = true;
		}
		else
		{
			StartCoroutine(((kControlBar)gameObject.GetComponent(typeof(kControlBar))).Show());
			StartCoroutine(((kToolBar)gameObject.GetComponent(typeof(kToolBar))).Show());
			((kMenuButtonBar)gameObject.GetComponent(typeof(kMenuButtonBar))).Show();
			((EventGUI)UnityEngine.GameObject.Find("eventGUI").GetComponent(typeof(EventGUI))).Show();
			isOpen = false;
		}
		moreScreenPrefab.SetActive(b);
		((FakeApp)moreScreenPrefab.GetComponent(typeof(FakeApp))).SetScreenSize(originalScreenWidth, originalScreenHeight);
	}
}

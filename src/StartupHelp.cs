/*
 * Shows a one-time startup help overlay pointing at the change-view, quick-menu and quit controls,
 * plus a central help image. Awake lets only the first instance in a session run, using a
 * persistent marker object, and disables any later one. Update waits for the camera transition
 * away from the loader camera to finish, then positions the help textures every frame through
 * their StartupHelpGuiTexturePositioner components while texts and windows are hidden. A touch, a
 * fire button or the end of maxTime starts the fade animation, and setting destroy restores texts
 * and windows and removes the overlay.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class StartupHelp : MonoBehaviour
{	
	public GameObject centerHelp;
	public GameObject centerHelpVertical;
	public GameObject changeView;
	public GameObject quickMenu;
	public GameObject quit;
	public float maxTime;
	public bool fadeOut;
	public bool destroy;
	public float timeAtShow;
	[System.NonSerialized]
	public static string version = "1.1.12";
	private StartupHelpGuiTexturePositioner centerHelpScript;
	private StartupHelpGuiTexturePositioner centerHelpVerticalScript;
	private StartupHelpGuiTexturePositioner changeViewScript;
	private StartupHelpGuiTexturePositioner quickMenuScript;
	private StartupHelpGuiTexturePositioner quitScript;
	private bool toolBarShown;
	private bool textsVisible;
	private bool textStateSaved;
	public StartupHelp() { maxTime = 2.5f; }
	private TransitionStruct currentTransition;
	private bool waitTransitionEnd;

	public virtual void Awake()
	{
		// The marker survives scene loads, so on any later load it is found and this help is
		// deactivated instead of shown again.
		if(GameObject.Find ("Startup Avoider") == null)
		{
			GameObject startupAvoider = new GameObject();
			startupAvoider.name = "Startup Avoider";
			DontDestroyOnLoad(startupAvoider);
			kCameraControl originalCamera = k.service.GetOriginalCamera();
			if(originalCamera)
			{
				int cullingMask = originalCamera.camera.cullingMask;
				int i;
				for(i = 0; i <= 31; i ++)
				{
					// This picks the lowest layer bit set in the original camera's culling mask so
					// that camera renders the help; for example, a mask of 0b1100 gives layer 2.
					if(((cullingMask >> i) % 2) != 0)
					{
						gameObject.layer = i;
						break;
					}
				}
				Component[] transforms = gameObject.GetComponentsInChildren(typeof(Transform));
				int transformIndex;
				// Index 0 is this object's own transform, whose layer was already set above.
				for(transformIndex = 1; transformIndex < transforms.Length; transformIndex ++)
				{
					transforms[transformIndex].gameObject.layer = gameObject.layer;
				}
			}
			if(Application.isPlaying && k.events) k.events.AddToReceivers(gameObject, MessageSendingMethod.Broadcast, false);
			centerHelpScript = centerHelp.GetComponent<StartupHelpGuiTexturePositioner>();
			centerHelpVerticalScript = centerHelpVertical.GetComponent<StartupHelpGuiTexturePositioner>();
			changeViewScript = changeView.GetComponent<StartupHelpGuiTexturePositioner>();
			quickMenuScript = quickMenu.GetComponent<StartupHelpGuiTexturePositioner>();
			quitScript = quit.GetComponent<StartupHelpGuiTexturePositioner>();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public virtual void Update()
	{
		if(fadeOut)
		{
			fadeOut = false;
			if(animation) animation.Play();
		}
		if(!toolBarShown)
		{
			this.currentTransition = k.cameraManager.GetCurrentTransition();
			if(!this.waitTransitionEnd)
			{
				// In the first phase the code waits for a transition whose source is the loader
				// camera; in the second phase, below, it shows the help once no transition is
				// running any more.
				if(!RuntimeServices.EqualityOperator(this.currentTransition, null) && this.currentTransition.fromCamera.name == kConstants.LOADER_CAMERA_OBJECT)
				{
					this.waitTransitionEnd = true;
				}
			}
			else if(RuntimeServices.EqualityOperator(this.currentTransition, null))
			{
				this.OnToolBarShow();
			}
		}
		if(destroy)
		{
			// Texts are turned back on only if they were visible when this help hid them.
			if(this.textsVisible)
			{
				k.control.SetTexts(true, SenderType.Anything);
			}
			kGlobals.windowsVisible = true;
			destroy = false;
			Destroy(this.gameObject);
		}
		if(toolBarShown)
		{
			if(timeAtShow > 0) timeAtShow -= Time.deltaTime;
			// Any touch, any of the three fire buttons, or the end of maxTime sets fadeOut, which
			// the top of the next Update consumes.
			if(Input.touchCount > 0 || Input.GetButton("Fire1") || Input.GetButton("Fire2") || Input.GetButton("Fire3") || timeAtShow <= 0) fadeOut = true;
			// The text state is saved once, after the external settings have been applied, so the
			// visibility read here is the one to restore later.
			if(!textStateSaved && k.control.HasExternalsBeenSet())
			{
				textStateSaved = true;
				textsVisible = kGlobals.texts;
				if(textsVisible) k.control.SetTexts(false, SenderType.Anything);
				kGlobals.windowsVisible = false;
			}
			
			// positionN.y is measured from the bottom of the screen. For example, a height of 1000
			// and a rect bottom of 950 give (1000 - 950 + 5) / 1000 = 0.055.
			float changeViewY = (Screen.height - kScreen.rect.bottom + 5) * 1f / Screen.height;
			changeViewScript.positionN.y = changeViewY;
			changeViewScript.UpdateGuiTexture();
			quickMenuScript.positionN.x = k.menuButtonBar.GetRightTextureRect().x*1.0f/((float)Screen.width);
			quickMenuScript.positionN.y = (Screen.height - k.menuButtonBar.GetRightTextureRect().y)*1.0f/((float)Screen.height);
			quickMenuScript.UpdateGuiTexture();
			changeView.guiTexture.enabled = true;
			quickMenu.guiTexture.enabled = true;
			
			// x is the toolbar height as a fraction of screen width; y starts at the top edge of
			// kScreen.rect and is lowered by the icon's own height.
			quitScript.positionN.x = k.toolBar.GetRect().height*1f/(Screen.width*1f);
			quitScript.positionN.y = 1f-kScreen.rect.top*1f/((float)Screen.height);
			quitScript.positionN.y = quitScript.positionN.y - quitScript.guiTexture.pixelInset.height*1f/((float)Screen.height);
			quit.guiTexture.enabled = true;

			if (Screen.width >= Screen.height) {
				centerHelpScript.guiTexture.enabled = true;
				centerHelpVerticalScript.guiTexture.enabled = false;
			} else { 
				centerHelpScript.guiTexture.enabled = false;
				centerHelpVerticalScript.guiTexture.enabled = true;
			}

			// maxHeight is the space left between the quit and change-view icons, as a fraction of
			// screen height, minus a 0.05 margin. Each center image sits below the quit icon by
			// half of the space that remains after it, and is capped at this height.
			float maxHeight = (kScreen.rect.height - quitScript.guiTexture.pixelInset.height - changeViewScript.guiTexture.pixelInset.height)*1f/((float)Screen.height*1f)-0.05f;
			centerHelpScript.positionN.y = quitScript.positionN.y - (kScreen.rect.height - quitScript.guiTexture.pixelInset.height - changeViewScript.guiTexture.pixelInset.height - centerHelpScript.guiTexture.pixelInset.height) *1f/((float)Screen.height*2f);
			centerHelpVerticalScript.positionN.y = quitScript.positionN.y - (kScreen.rect.height - quitScript.guiTexture.pixelInset.height - changeViewScript.guiTexture.pixelInset.height - centerHelpVerticalScript.guiTexture.pixelInset.height) *1f/((float)Screen.height*2f);


			centerHelpScript.maxLandscapeN.y = maxHeight;
			centerHelpVerticalScript.maxPortainN.y = maxHeight;

			centerHelpScript.UpdateGuiTexture();
			centerHelpVerticalScript.UpdateGuiTexture();
		}
	}

	public virtual void OnToolBarShow()
	{
		timeAtShow = maxTime;
		toolBarShown = true;
	}
}

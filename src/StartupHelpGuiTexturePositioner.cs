/*
 * Sizes and places a GUITexture in normalized screen coordinates. UpdateGuiTexture scales the
 * texture, keeping its aspect ratio, to fit a maximum box chosen by screen orientation, then sets
 * pixelInset so the pivot lands at positionN. It runs on Awake, every frame when updateRealTime is
 * set, and whenever StartupHelp changes the fields. OnGUI can draw the maximum box so the layout
 * can be checked.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class StartupHelpGuiTexturePositioner : MonoBehaviour
{
	/// <summary>
	/// pivotN is the point of the texture, as a fraction of its size, that is placed at positionN;
	/// (0.5, 0.5) centers the texture there.
	/// </summary>
	public Vector2 pivotN;
	public Vector2 positionN;
	public Vector2 maxLandscapeN;
	public Vector2 maxPortainN;
	public bool updateRealTime;
	public bool testBoxShow;
	[System.NonSerialized]
	public static string version = "1.1.5";
	public StartupHelpGuiTexturePositioner() { pivotN = new Vector2(0.5f,0.5f); positionN = new Vector2(0.5f,0.5f); maxLandscapeN = new Vector2(1,1); maxPortainN = new Vector2(1,1); }

	public virtual void Awake()
	{
		UpdateGuiTexture();
	}

	public virtual void OnGUI()
	{
		if(testBoxShow)
		{
			Vector2 max = default(Vector2);
			if(Screen.width >= Screen.height)
			{
				max = maxLandscapeN;
			}
			else
			{
				max = maxPortainN;
			}
			max.x = max.x*Screen.width;
			max.y = max.y*Screen.height;
			// GUI rectangles count y from the top, so the bottom-based position is flipped against
			// Screen.height.
			GUI.Box(new Rect(Screen.width*positionN.x-pivotN.x*max.x, Screen.height-max.y-(Screen.height*positionN.y-pivotN.y*max.y), max.x, max.y), "Test Rect: "+((Screen.width < Screen.height)? "Portain" : "Landscape"));
		}
	}

	public virtual void UpdateGuiTexture()
	{
		Vector2 max = default(Vector2);
		float targetWidth = default(float);
		float targetHeight = default(float);
		float scale = default(float);
		Rect pixelInset = guiTexture.pixelInset;
		if(Screen.width >= Screen.height)
		{
			max = maxLandscapeN;
		}
		else
		{
			max = maxPortainN;
		}
		// Wide textures are fitted to the maximum width first and tall ones to the maximum height;
		// if the other side then overflows, the fit is redone on that side. For example, on a
		// 1920x1080 screen with max (0.5, 0.5), a 400x300 texture first gets width 960 and height
		// 720, which is more than 540, so it ends at 540x540.
		if(guiTexture.texture.width >= guiTexture.texture.height)
		{
			targetWidth = Screen.width*max.x;
			scale = targetWidth/guiTexture.texture.width;
			pixelInset.width = targetWidth;
			pixelInset.height = guiTexture.texture.height*scale;
			guiTexture.pixelInset = pixelInset;
			if(guiTexture.pixelInset.height > max.y*Screen.height)
			{
				targetHeight = Screen.height*max.y;
				scale = targetHeight/guiTexture.texture.height;
				pixelInset.height = targetHeight;
				pixelInset.width = guiTexture.texture.width*scale;
				guiTexture.pixelInset = pixelInset;
			}
		}
		else
		{
			targetHeight = Screen.height*max.y;
			scale = targetHeight/guiTexture.texture.height;
			pixelInset.height = targetHeight;
			pixelInset.width = guiTexture.texture.width*scale;
			guiTexture.pixelInset = pixelInset;
			if(guiTexture.pixelInset.width > max.x*Screen.width)
			{
				targetWidth = Screen.width*max.x;
				scale = targetWidth/guiTexture.texture.width;
				pixelInset.width = targetWidth;
				pixelInset.height = guiTexture.texture.height*scale;
				guiTexture.pixelInset = pixelInset;
			}
		}
		// Continuing the example, with positionN and pivotN both (0.5, 0.5), x = 1920 * 0.5 - 0.5
		// * 540 = 690.
		pixelInset.x = Screen.width*positionN.x-pivotN.x*guiTexture.pixelInset.width;
		pixelInset.y = Screen.height*positionN.y-pivotN.y*guiTexture.pixelInset.height;
		guiTexture.pixelInset = pixelInset;
	}

	public virtual void Update()
	{
		if(updateRealTime) UpdateGuiTexture();
	}
}

using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class StartupHelpGuiTexturePositioner : MonoBehaviour
{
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
			// GUI rects have their y from the top, so the test box flips y to line up with the
			// bottom-up texture placement.
			GUI.Box(new Rect(Screen.width*positionN.x-pivotN.x*max.x, Screen.height-max.y-(Screen.height*positionN.y-pivotN.y*max.y), max.x, max.y), "Test Rect: "+((Screen.width < Screen.height)? "Portain" : "Landscape"));
		}
	}

	/// <summary>
	/// Fits the texture inside max (a fraction of the screen) while keeping its aspect ratio. It
	/// fits the longer side first and refits by the other side if that one overflows. Then it
	/// places the texture so the pivot lands on positionN.
	/// </summary>
	public virtual void UpdateGuiTexture()
	{
		Vector2 max = default(Vector2);
		float targetWidth = default(float);
		float targetHeight = default(float);
		float scale = default(float);
		if(Screen.width >= Screen.height)
		{
			max = maxLandscapeN;
		}
		else
		{
			max = maxPortainN;
		}
		if(guiTexture.texture.width >= guiTexture.texture.height)
		{
			targetWidth = Screen.width*max.x;
			scale = targetWidth/guiTexture.texture.width;
			float ___2 = targetWidth;
			var ___guiTexture4 = guiTexture.pixelInset;
			___guiTexture4.width = ___2;
			guiTexture.pixelInset = ___guiTexture4;
			float ___3 = guiTexture.texture.height*scale;
			var ___guiTexture5 = guiTexture.pixelInset;
			___guiTexture5.height = ___3;
			guiTexture.pixelInset = ___guiTexture5;
			// For example, on 1000x500 with max (1,0.5), a 200x100 texture first becomes 1000x500.
			// That is taller than 250, so it is rescaled to 500x250.
			if(guiTexture.pixelInset.height > max.y*Screen.height)
			{
				targetHeight = Screen.height*max.y;
				scale = targetHeight/guiTexture.texture.height;
				float ___4 = targetHeight;
				var ___guiTexture6 = guiTexture.pixelInset;
				___guiTexture6.height = ___4;
				guiTexture.pixelInset = ___guiTexture6;
				float ___5 = guiTexture.texture.width*scale;
				var ___guiTexture7 = guiTexture.pixelInset;
				___guiTexture7.width = ___5;
				guiTexture.pixelInset = ___guiTexture7;
			}
		}
		else
		{
			targetHeight = Screen.height*max.y;
			scale = targetHeight/guiTexture.texture.height;
			float ___6 = targetHeight;
			var ___guiTexture8 = guiTexture.pixelInset;
			___guiTexture8.height = ___6;
			guiTexture.pixelInset = ___guiTexture8;
			float ___7 = guiTexture.texture.width*scale;
			var ___guiTexture9 = guiTexture.pixelInset;
			___guiTexture9.width = ___7;
			guiTexture.pixelInset = ___guiTexture9;
			if(guiTexture.pixelInset.width > max.x*Screen.width)
			{
				targetWidth = Screen.width*max.x;
				scale = targetWidth/guiTexture.texture.width;
				float ___8 = targetWidth;
				var ___guiTexture10 = guiTexture.pixelInset;
				___guiTexture10.width = ___8;
				guiTexture.pixelInset = ___guiTexture10;
				float ___9 = guiTexture.texture.height*scale;
				var ___guiTexture11 = guiTexture.pixelInset;
				___guiTexture11.height = ___9;
				guiTexture.pixelInset = ___guiTexture11;
			}
		}
		float ___10 = Screen.width*positionN.x-pivotN.x*guiTexture.pixelInset.width;
		var ___guiTexture12 = guiTexture.pixelInset;
		___guiTexture12.x = ___10;
		guiTexture.pixelInset = ___guiTexture12;
		// GUITexture pixelInset y is measured from the bottom, so positionN.y = 0 is the bottom of
		// the screen.
		float ___11 = Screen.height*positionN.y-pivotN.y*guiTexture.pixelInset.height;
		var ___guiTexture13 = guiTexture.pixelInset;
		___guiTexture13.y = ___11;

		guiTexture.pixelInset = ___guiTexture13;

	}

	public virtual void Update()
	{
		if(updateRealTime) UpdateGuiTexture();
	}
}

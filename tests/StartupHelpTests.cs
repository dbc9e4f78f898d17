/*
 * Checks the startup help overlay: its layer, the rule of one instance, when its hints show, how
 * it fades and what it gives back, and how the positioner fits a hint texture.
 * ShowAfterLoaderTransition runs the 0.25 s loader-to-main transition over four 0.1 s frames, one
 * frame past its end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartupHelpTests : SceneTest
{
	private StartupHelpGuiTexturePositioner Hint(GameObject o)
	{
		return o.GetComponent<StartupHelpGuiTexturePositioner>();
	}

	private void ShowAfterLoaderTransition()
	{
		k.cameraManager.StartTransition(s.loaderCamera, s.mainCamera, 0.25f);
		for (int frame = 0; frame < 4; frame++) ExampleScene.Frame(0.1f);
	}

	[Fact]
	public void The_first_takes_the_lowest_layer_of_the_original_camera_and_a_second_turns_itself_off()
	{
		// The help object and each object under it, six in all, are expected on layer 3.
		Assert.Equal(new[] { 3, 3, 3, 3, 3, 3 }, s.help.GetComponentsInChildren(typeof(Transform)).Select(t => t.gameObject.layer));
		GameObject second = new GameObject("Second");
		second.AddComponent<StartupHelp>().Awake();
		Assert.False(second.activeSelf);
	}

	[Fact]
	public void Shows_the_hints_after_the_loader_transition_and_hides_the_texts_once_the_externals_are_set()
	{
		k.cameraManager.StartTransition(s.mainCamera, s.loaderCamera, 0.3f);
		ExampleScene.Frame(0.2f);
		ExampleScene.Frame(0.2f);
		k.cameraManager.StartTransition(s.loaderCamera, s.mainCamera, 0.25f);
		ExampleScene.Frame(0.1f);
		ExampleScene.Frame(0.1f);
		// Two frames into the 0.25 s hand-over, the hints are still hidden.
		Assert.False(s.startupHelp.quit.guiTexture.enabled);
		ExampleScene.Frame(0.1f);
		ExampleScene.Frame(0.1f);
		Assert.Equal(new[] { true, false, true, true, true }, new[] { s.startupHelp.centerHelp, s.startupHelp.centerHelpVertical, s.startupHelp.changeView, s.startupHelp.quickMenu, s.startupHelp.quit }.Select(h => h.guiTexture.enabled));
		// Positions are pixel offsets divided by a 1280 by 720 screen, so changeView sits 65 of
		// 720 pixels up, in the middle.
		Assert.Equal(new Vector2(0.5f, 65f / 720), Hint(s.startupHelp.changeView).positionN);
		Assert.Equal(new Vector2(1220f / 1280, 60f / 720), Hint(s.startupHelp.quickMenu).positionN);
		Assert.Equal(60f / 1280, Hint(s.startupHelp.quit).positionN.x);
		Assert.True(kGlobals.texts && kGlobals.windowsVisible);
		HandInSettings();
		ExampleScene.Frame(0.1f);
		// One frame after the settings arrive, texts and windows are turned off.
		Assert.False(kGlobals.texts || kGlobals.windowsVisible);
	}

	[Fact]
	public void Fades_on_input_or_when_its_timer_runs_out_and_destroy_gives_back_texts_and_windows()
	{
		HandInSettings();
		ShowAfterLoaderTransition();
		ExampleScene.Frame(2);
		Assert.False(s.help.GetComponent<Animation>().isPlaying);
		ExampleScene.Frame(1);
		ExampleScene.Frame(0.1f);
		// The fade has not started 2 s after the hints show, but has started 1.1 s later.
		Assert.True(s.help.GetComponent<Animation>().isPlaying);
		s.startupHelp.destroy = true;
		ExampleScene.Frame(0.1f);
		Assert.True(kGlobals.texts && kGlobals.windowsVisible);
		Assert.False(s.help);
	}

	[Fact]
	public void Fades_at_once_on_a_touch()
	{
		ShowAfterLoaderTransition();
		Input.touchCount = 1;
		ExampleScene.Frame(0.1f);
		ExampleScene.Frame(0.1f);
		Assert.True(s.help.GetComponent<Animation>().isPlaying);
	}

	[Theory]
	[InlineData(1000, 500, 200, 100, 1, 0.5f, 500, 250)]
	[InlineData(500, 1000, 100, 200, 0.4f, 0.5f, 200, 400)]
	public void Positioner_fits_the_maximum_with_the_aspect_kept_and_puts_the_pivot_on_the_position(int width, int height, int textureWidth, int textureHeight, float maxX, float maxY, float fitWidth, float fitHeight)
	{
		Screen.SetResolution(width, height, true);
		GUITexture texture = s.startupHelp.quit.guiTexture;
		texture.texture = new Texture2D(textureWidth, textureHeight);
		StartupHelpGuiTexturePositioner positioner = Hint(s.startupHelp.quit);
		positioner.maxLandscapeN = positioner.maxPortainN = new Vector2(maxX, maxY);
		positioner.pivotN = new Vector2(0, 1);
		positioner.positionN = new Vector2(0.25f, 0.5f);
		positioner.UpdateGuiTexture();
		// Example: a 1000 by 500 screen with max (1, 0.5) gives a 1000 by 250 box, and a 2:1
		// texture fits it at 500 by 250. Pivot (0, 1) puts the top-left corner at (250, 250), so y
		// is 250 - 250 = 0.
		Assert.Equal(new Rect(width * 0.25f, height * 0.5f - fitHeight, fitWidth, fitHeight), texture.pixelInset);
	}
}

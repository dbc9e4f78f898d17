using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using StbImageSharp;
using UnityEngine;
using Xunit;

public class ScriptTests : SceneTest
{
	[Fact]
	public void AniMat_curves_drive_each_property_type_and_a_disabled_item_changes_nothing()
	{
		Material[] m = s.model.GetComponent<Renderer>().materials;
		m[1].SetColor("_Tint", new Color(0, 0, 0, 0));
		m[1].SetColor("_Rim", new Color(1, 0, 1, 1));
		s.aniMat.AniMatCurve00 = new Vector4(0.25f, 0.5f, 0.75f, 1);
		s.aniMat.AniMatCurve01 = new Vector4(2, 3, 0.25f, 0.5f);
		string[] names = { "_Color", "_Tint", "_Rim", "_MainTex", "_Detail", "_Bump", "_Gloss", "_Off" };
		// Each item's index doubles as its property type. Index 0 reads curve 0 into material 0's
		// _Color, and the rest read curve 1 into material 1. _Off is clamped to type 6, like
		// _Gloss, but is disabled.
		s.aniMat.AniMatCurveControlItems = names.Select((name, type) => new MaterialPropertyControlItem {
			curveID = type == 0 ? 0 : 1, materialID = type == 0 ? 0 : 1, materialPropertyName = name,
			materialPropertyTypeActiveItem = Math.Min(type, 6), AniMatCurveEnabled = type < 7 }).ToArray();
		ExampleScene.Frame(0.1f);
		Assert.Equal(new Color(0.25f, 0.5f, 0.75f, 1), m[0].GetColor("_Color"));
		// Curve 1 is (2, 3, 0.25, 0.5). Type 1 writes only RGB, so _Tint keeps its alpha of 0.
		// Type 2 writes only the alpha, taken from w, so _Rim keeps (1, 0, 1).
		Assert.Equal(new Color(2, 3, 0.25f, 0), m[1].GetColor("_Tint"));
		Assert.Equal(new Color(1, 0, 1, 0.5f), m[1].GetColor("_Rim"));
		// Type 3 takes the scale from x, y and the offset from z, w. Type 4 sets only the scale,
		// and type 5 only the offset, so the _Bump scale is left untouched.
		Assert.Equal(new Vector2(2, 3), m[1].GetTextureScale("_MainTex"));
		Assert.Equal(new Vector2(0.25f, 0.5f), m[1].GetTextureOffset("_MainTex"));
		Assert.Equal(new Vector2(2, 3), m[1].GetTextureScale("_Detail"));
		Assert.Equal(new Vector2(0, 0), m[1].GetTextureOffset("_Detail"));
		Assert.Equal(new Vector2(0, 0), m[1].GetTextureScale("_Bump"));
		Assert.Equal(new Vector2(0.25f, 0.5f), m[1].GetTextureOffset("_Bump"));
		// Type 6 writes x as a float, while the disabled _Off item writes nothing and stays at 0.
		Assert.Equal(2, m[1].GetFloat("_Gloss"));
		Assert.Equal(0, m[1].GetFloat("_Off"));
	}

	[Fact]
	public void AniMat_RemoveItemFromList_drops_the_item_at_the_index()
	{
		MaterialPropertyControlItem[] items = s.aniMat.AniMatCurveControlItems;
		s.aniMat.RemoveItemFromList(1);
		// The scene's list holds three items, and dropping index 1 leaves the first and third in
		// order.
		Assert.Equal(new[] { items[0], items[2] }, s.aniMat.AniMatCurveControlItems);
	}

	[Theory]
	[InlineData(5, 0.5f)]
	[InlineData(20, 1)]
	public void LerpColorByObjectsDistance_colours_by_the_distance_clamped_at_the_ends(float distance, float lerp)
	{
		// At 5 the lerp is half way, while 20 lies past the range, so the grey level stops at 1.
		s.probe.transform.localPosition = new Vector3(0, distance, 0);
		ExampleScene.Frame(0.1f);
		Assert.Equal(new Color(lerp, lerp, lerp, 1), s.probe.GetComponent<Renderer>().materials[0].GetColor("_Color"));
	}

	[Fact]
	public void LerpColorByObjectsDistance_colours_the_children_only_when_asked_and_needs_both_transforms()
	{
		GameObject child = new GameObject("Child");
		child.transform.parent = s.probe.transform;
		child.AddComponent<Renderer>().materials = new Material[] { new Material() };
		ExampleScene.Frame(0.1f);
		// A new material's colour is Color(), all zeros, and it stays so while includeChildren is
		// off.
		Assert.Equal(new Color(), child.GetComponent<Renderer>().materials[0].GetColor("_Color"));
		s.lerpColor.includeChildren = true;
		ExampleScene.Frame(0.1f);
		Assert.Equal(Color.black, child.GetComponent<Renderer>().materials[0].GetColor("_Color"));
		s.lerpColor.transformB = null;
		s.lerpColor.colorA = Color.white;
		// With transformB gone nothing is written, so the white colorA never shows and the child
		// stays black.
		ExampleScene.Frame(0.1f);
		Assert.Equal(Color.black, child.GetComponent<Renderer>().materials[0].GetColor("_Color"));
	}

	[Fact]
	public void MoreScreenOpener_opening_hides_the_GUI_parts_and_closing_shows_them()
	{
		s.moreScreenOpener.OpenCloseMoreScreen(true);
		Assert.True(s.moreScreen.activeSelf);
		// Every Behaviour under the GUI object is expected to be off while the screen is open.
		Assert.All(s.gui.GetComponentsInChildren(typeof(Behaviour)).Cast<Behaviour>(), part => Assert.False(part.enabled));
		s.moreScreenOpener.OpenCloseMoreScreen(false);
		Assert.False(s.moreScreen.activeSelf);
		Assert.True(s.gui.GetComponent<kControlBar>().enabled && s.gui.GetComponent<kToolBar>().enabled && s.gui.GetComponent<kMenuButtonBar>().enabled && s.eventGui.GetComponent<EventGUI>().enabled);
	}

	[Fact]
	public void MoreScreenOpener_object_form_also_sets_high_quality_pauses_and_silences_and_deactivates_the_GUI_until_it_closes()
	{
		// The screen is portrait, 720 by 1280, and Awake runs again because SceneTest's
		// Send("Awake") came before this resolution was set.
		Screen.SetResolution(720, 1280, true);
		s.moreScreenOpener.Awake();
		s.viewer.GetComponent<kAudioListener>().volume = 0.5f;
		s.moreScreenOpener.OpenCloseMoreScreen(new object[] { true });
		kAnimationPlayer player = s.viewer.GetComponent<kAnimationPlayer>();
		// The object[] form also raises quality to level 5, stops and hides the animation player,
		// mutes the listener and deactivates the whole GUI object.
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		Assert.False(player.playing || player.controlsVisible || player.enabled);
		Assert.Equal(0, s.viewer.GetComponent<kAudioListener>().volume);
		Assert.False(s.gui.activeSelf);
		Assert.True(s.moreScreen.activeSelf);
		Assert.Equal((720, 1280), (Screen.width, Screen.height));
		// The screen stays portrait, while the more screen's app receives the sizes swapped: 1280
		// wide by 720 high.
		Assert.Equal((1280, 720), (s.moreScreen.GetComponent<FakeApp>().screenWidth, s.moreScreen.GetComponent<FakeApp>().screenHeight));
		s.moreScreenOpener.OpenCloseMoreScreen(new object[] { false });
		Assert.True(s.gui.activeSelf && player.enabled && s.gui.GetComponent<kToolBar>().enabled);
		// The volume of 0.5 comes back on closing, so the value held before muting is kept until
		// then.
		Assert.Equal(0.5f, s.viewer.GetComponent<kAudioListener>().volume);
		Assert.False(s.moreScreen.activeSelf);
	}

	[Theory]
	[InlineData(ScreenOrientation.LandscapeRight, false)]
	[InlineData(ScreenOrientation.PortraitUpsideDown, true)]
	public void MoreScreenOpener_Update_shows_the_holder_of_the_orientation(ScreenOrientation orientation, bool portrait)
	{
		// PortraitUpsideDown counts as portrait, and in each case exactly one of the two holders
		// is active.
		Screen.orientation = orientation;
		ExampleScene.Frame(0.1f);
		Assert.Equal(portrait, s.moreScreenOpener.holderPortrait.activeSelf);
		Assert.Equal(!portrait, s.moreScreenOpener.holderLandscape.activeSelf);
	}

	[Fact]
	public void ParticleVegetation_adds_what_is_missing_mirrors_the_parent_mesh_and_staggers_equal_energies()
	{
		// OnEnable runs here after SceneTest already sent it, yet a single emitter and renderer
		// are expected, so a repeat call adds none.
		s.particleVegetation.OnEnable();
		Assert.Single(s.vegetation.GetComponentsInChildren(typeof(MeshParticleEmitter)));
		Assert.Single(s.vegetation.GetComponentsInChildren(typeof(ParticleRenderer)));
		ParticleEmitter emitter = s.vegetation.particleEmitter;
		// A lone particle whose energy equals its start energy is gone after one frame, and the
		// vegetation takes the ground's mesh.
		emitter.particles = new Particle[] { new Particle { energy = 5, startEnergy = 5 } };
		ExampleScene.Frame(0.1f);
		Assert.Same(s.ground.GetComponent<MeshFilter>().sharedMesh, s.vegetation.GetComponent<MeshFilter>().sharedMesh);
		Assert.Empty(emitter.particles);

		emitter.particles = new Particle[] { new Particle { energy = 4, startEnergy = 4 }, new Particle { energy = 3, startEnergy = 4 } };
		ExampleScene.Frame(0.1f);
		Assert.Equal(new[] { 4f, 3f }, emitter.particles.Select(p => p.energy));
		// Twenty equal energies of 4 are spread out to more than one value, each kept between
		// 0.001 and 4.
		emitter.particles = Enumerable.Repeat(new Particle { energy = 4, startEnergy = 4 }, 20).ToArray();
		ExampleScene.Frame(0.1f);
		Assert.All(emitter.particles, p => Assert.InRange(p.energy, 0.001f, 4f));
		Assert.True(emitter.particles.Select(p => p.energy).Distinct().Count() > 1);

		// Setting refresh clears every particle within one frame and resets the flag.
		s.particleVegetation.refresh = true;
		ExampleScene.Frame(0.1f);
		Assert.Empty(emitter.particles);
		Assert.False(s.particleVegetation.refresh);
	}

	[Theory]
	[InlineData(PlatformDependentBehaviourEffect.enable, 3, true)]
	[InlineData(PlatformDependentBehaviourEffect.enable, 5, false)]
	[InlineData(PlatformDependentBehaviourEffect.disable, 3, false)]
	public void PlatformDependentBehaviour_follows_the_quality_filter_on_a_listed_platform(PlatformDependentBehaviourEffect effect, int level, bool on)
	{
		// With the running platform listed, the disable effect at level 3 turns off the listed
		// behaviour, the highDetail object and the script's own object together, and the enable
		// effect at level 3 turns all three on.
		PlatformDependentBehaviour p = s.platformDependent;
		p.effect = effect;
		p.qualityFilter = new[] { PlatformDependentBehaviourQuality.high, PlatformDependentBehaviourQuality.medium };
		p.platforms = new[] { RuntimePlatform.Android, Application.platform };
		p.affectedBehaviours = new Behaviour[] { s.lerpColor };
		p.isThisGameObjectAffected = true;
		QualitySettings.SetQualityLevel(level);
		ExampleScene.Frame(0.1f);
		Assert.Equal(on, s.lerpColor.enabled);
		Assert.Equal(on, s.highDetail.activeSelf);
		Assert.Equal(on, p.gameObject.activeSelf);
	}

	[Fact]
	public void PlatformDependentBehaviour_destroys_its_targets_and_leaves_other_platforms_alone()
	{
		PlatformDependentBehaviour p = s.platformDependent;
		p.effect = PlatformDependentBehaviourEffect.destroy;
		p.affectedBehaviours = new Behaviour[] { s.lerpColor };
		p.isThisGameObjectAffected = true;
		// Listing Android alone leaves the running platform out, so nothing is destroyed.
		p.platforms = new[] { RuntimePlatform.Android };
		ExampleScene.Frame(0.1f);
		Assert.True(s.lerpColor && s.highDetail && p);
		// Listing the running platform destroys all three targets, and each of them then reads as
		// false.
		p.platforms = new[] { Application.platform };
		ExampleScene.Frame(0.1f);
		Assert.False(s.lerpColor || s.highDetail || p.gameObject);
	}

	[Fact]
	public void PlatformDependentBehaviour_quality_matches_low_medium_high_at_1_3_5()
	{
		// Levels 0, 2 and 4 match only all, and each pair of qualities matches the union of its
		// two levels.
		var expected = new (PlatformDependentBehaviourQuality, int[])[] {
			(PlatformDependentBehaviourQuality.all, new[] { 0, 1, 2, 3, 4, 5 }),
			(PlatformDependentBehaviourQuality.low, new[] { 1 }),
			(PlatformDependentBehaviourQuality.medium, new[] { 3 }),
			(PlatformDependentBehaviourQuality.high, new[] { 5 }),
			(PlatformDependentBehaviourQuality.mediumAndLow, new[] { 1, 3 }),
			(PlatformDependentBehaviourQuality.mediumAndHigh, new[] { 3, 5 }) };
		foreach (var (quality, levels) in expected)
		{
			Assert.Equal(levels, Enumerable.Range(0, 6).Where(level => { QualitySettings.SetQualityLevel(level); return s.platformDependent.IsQualityMatch(quality); }));
		}
	}

	[Theory]
	[InlineData(ScreenOrientation.LandscapeRight, "LandscapeQuit")]
	[InlineData(ScreenOrientation.Portrait, "PortraitQuit")]
	public void QuitScreenCleaner_keeps_the_layout_of_the_orientation_clears_the_scene_and_counts_down_to_quit(ScreenOrientation orientation, string layout)
	{
		Screen.orientation = orientation;
		// Only EventSystem and QuitScreen remain as root objects, only the layout for the
		// orientation is active, and every autorotation is turned off.
		s.quitScreenCleaner.DoQuitScreen();
		Assert.Equal(new[] { "EventSystem", "QuitScreen" }, UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Where(t => !((Transform) t).parent).Select(t => t.name));
		Assert.Equal(new[] { layout }, s.quitScreen.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown || Screen.autorotateToLandscapeLeft || Screen.autorotateToLandscapeRight);
		// Quitting comes between 4.5 s and 5.5 s after the screen opens, and it opens no URL.
		ExampleScene.Frame(4.5f);
		Assert.False(Application.hasQuit);
		ExampleScene.Frame(1);
		Assert.True(Application.hasQuit);
		Assert.Empty(Application.openedURLs);
	}

	[Theory]
	[InlineData("rate_app", "market://details?id=", ".rate")]
	[InlineData("see_more", "market://details?id=", ".more")]
	[InlineData("visit_us", "http://library.test/list", "list")]
	public void QuitScreenCleaner_actions_open_their_URL_and_quit(string action, string start, string end)
	{
		// rate_app and see_more build store URLs ending in a dot plus bundleIdentifier or
		// moreAppAndroid. visit_us opens the library address as given, and every action quits.
		s.quitScreenCleaner.bundleIdentifier = "rate";
		s.quitScreenCleaner.moreAppAndroid = "more";
		s.quitScreenCleaner.library = "http://library.test/list";
		s.quitScreenCleaner.DoQuitScreenAction(action);
		Assert.StartsWith(start, Assert.Single(Application.openedURLs));
		Assert.EndsWith(end, Application.openedURLs[0]);
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void RelatedGetter_saves_each_language_parses_once_and_saves_the_pictures()
	{
		if (Directory.Exists("Assets")) Directory.Delete("Assets", true);
		HandInSettings();
		// The listener is disposed once Start returns, so the files checked below have to be
		// written by then.
		using (HttpListener portal = LexiconPortal.Start(18085, Path.Combine(AppContext.BaseDirectory, "portal")))
		{
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:18085");
				s.relatedGetter.Start();
		}
		string folder = Application.dataPath + "/Resources/RelatedPictures/";
		Assert.Equal(new[] { "organs lung", "bones skeleton" }, s.relatedGetter.relateds.Select(r => r.category + " " + r.sceneId));
		// The hu file holds exactly the text LexiconPortal.Related builds, while the en file only
		// has to exist.
		Assert.Equal("{\"3D\":{\"lung\":{\"category\":\"organs\"},\"skeleton\":{\"category\":\"bones\"}}}", File.ReadAllText(folder + "relatedJson_hu.txt"));
		Assert.True(File.Exists(folder + "relatedJson_en.txt"));
		// The picture decodes as an image with the fixture's width, so it was saved whole.
		Assert.Equal(48, ImageResult.FromMemory(File.ReadAllBytes(folder + "lung.jpg")).Width);
		Assert.True(File.Exists(folder + "skeleton.jpg"));
	}

	[Fact]
	public void RelatedGetter_writes_nothing_when_the_download_fails()
	{
		if (Directory.Exists("Assets")) Directory.Delete("Assets", true);
		HandInSettings();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:18086");
		s.relatedGetter.Start();
		Assert.Empty(s.relatedGetter.relateds);
		// GetFiles throws on a missing folder, so the pictures folder is still created and only
		// left empty.
		Assert.Empty(Directory.GetFiles(Application.dataPath + "/Resources/RelatedPictures"));
	}

	[Fact]
	public void RelatedGetter_saves_no_picture_whose_download_fails()
	{
		if (Directory.Exists("Assets")) Directory.Delete("Assets", true);
		HandInSettings();
		kData.service["settings"]["relatedImgAddress"] = "/missing";
		using (HttpListener portal = LexiconPortal.Start(18085, Path.Combine(AppContext.BaseDirectory, "portal")))
		{
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:18085");
			s.relatedGetter.Start();
		}
		Assert.Equal(2, s.relatedGetter.relateds.Length);
		Assert.Empty(Directory.GetFiles(Application.dataPath + "/Resources/RelatedPictures", "*.jpg"));
	}

	[Fact]
	public void SelectionSnapshots_restores_transform_state_and_materials_and_nothing_for_an_unknown_part()
	{
		Material[] materials = s.model.GetComponent<Renderer>().sharedMaterials;
		s.model.transform.localPosition = new Vector3(1, 2, 3);
		// Snapshot 0 holds position (1, 2, 3) and scale one, taken before the position, scale,
		// activity and materials all change.
		s.selectionSnapshots.CaptureSnapshot(0);
		s.model.transform.localPosition = new Vector3(4, 5, 6);
		s.model.transform.localScale = new Vector3(2, 2, 2);
		s.model.SetActive(false);
		s.model.GetComponent<Renderer>().sharedMaterials = new Material[0];
		// "all" is not a part name, so nothing is restored and the model stays at (4, 5, 6) and
		// inactive.
		s.selectionSnapshots.RestoreSnapshot(0, "all");
		Assert.Equal(new Vector3(4, 5, 6), s.model.transform.localPosition);
		Assert.False(s.model.activeSelf);
		// Each part restores only its own share: transform brings back position and scale, state
		// the active flag, and materials the material array.
		s.selectionSnapshots.RestoreSnapshot(0, "transform");
		s.selectionSnapshots.RestoreSnapshot(0, "state");
		s.selectionSnapshots.RestoreSnapshot(0, "materials");
		Assert.Equal(new Vector3(1, 2, 3), s.model.transform.localPosition);
		Assert.Equal(Vector3.one, s.model.transform.localScale);
		Assert.True(s.model.activeSelf);
		Assert.Equal(materials, s.model.GetComponent<Renderer>().sharedMaterials);
	}

	[Fact]
	public void gu_opens_the_Android_store_page_of_each_id()
	{
		s.gu.OpenPlay("abc");
		// The object[] form takes its first element as the id and ignores the second.
		s.gu.OpenPlay(new object[] { "xyz", "ignored" });
		s.gu.OpenPlayAndroid();
		s.gu.OpenPlayIos();
		Assert.Equal(4, Application.openedURLs.Count);
		Assert.All(Application.openedURLs, url => Assert.StartsWith("market://details?id=", url));
		Assert.EndsWith(".abc", Application.openedURLs[0]);
		Assert.EndsWith(".xyz", Application.openedURLs[1]);
	}

	[Fact]
	public void pvSceneCameraHelper_publishes_the_culling_camera_matrices()
	{
		// A single frame publishes the main camera's two matrices as global shader matrices.
		ExampleScene.Frame(0.1f);
		Assert.Equal(s.mainCamera.cameraToWorldMatrix, Shader.GetGlobalMatrix("_Camera2World"));
		Assert.Equal(s.mainCamera.worldToCameraMatrix, Shader.GetGlobalMatrix("_World2Camera"));
	}
}

/*
 * Builds the example scene in code and drives the engine's messages by reflection. Build wires the
 * viewer's services, the GUI parts and each example script to the objects and values they read,
 * and it returns with every reference set and no message sent yet. Send calls one named message on
 * the scripts it finds, and Frame sets the frame time and then sends Update, OnGUI and OnPreCull
 * in that order.
 */
using System;
using UnityEngine;

// The engine's part: the scene that a scene file would hold, built in code with the real classes,
// and the engine's messages sent to the scripts as the engine's loop would.
public class ExampleScene
{
	public GameObject viewer, gui, eventGui, model, probe, moreScreen, ground, vegetation, highDetail, quitScreen, help;
	public Camera loaderCamera, mainCamera;
	public AniMat aniMat;
	public LerpColorByObjectsDistance lerpColor;
	public MoreScreenOpener moreScreenOpener;
	public ParticleVegetation particleVegetation;
	public PlatformDependentBehaviour platformDependent;
	public QuitScreenCleaner quitScreenCleaner;
	public RelatedGetter relatedGetter;
	public SelectionSnapshots selectionSnapshots;
	public StartupHelp startupHelp;
	public gu gu;

	public static ExampleScene Build()
	{
		ExampleScene s = new ExampleScene();
		// Fixes a 1280 by 720 landscape screen, which the rects below are laid out on.
		Screen.SetResolution(1280, 720, true);
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// The free area sits between the 60-pixel toolbar at the top and the 60-pixel button row
		// at the bottom: 60 plus 600 ends at 660, where the right-hand button's rect starts.
		kScreen.rect = new Rect(0, 60, 1280, 600);

		s.mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
		// Bits 3 and 5, a mask of 8 + 32 = 40, so the camera draws only layers 3 and 5.
		s.mainCamera.cullingMask = (1 << 3) | (1 << 5);
		// These two matrices are inverses and describe a camera at (0, 2, -10) with no rotation,
		// so changing one means changing the other.
		s.mainCamera.cameraToWorldMatrix = new Matrix4x4(new Vector4(1, 0, 0, 0), new Vector4(0, 1, 0, 0), new Vector4(0, 0, 1, 0), new Vector4(0, 2, -10, 1));
		s.mainCamera.worldToCameraMatrix = new Matrix4x4(new Vector4(1, 0, 0, 0), new Vector4(0, 1, 0, 0), new Vector4(0, 0, 1, 0), new Vector4(0, -2, 10, 1));
		s.viewer = new GameObject("Viewer");
		s.viewer.AddComponent<kPerformance>();
		s.viewer.AddComponent<kService>().originalCamera = s.mainCamera.gameObject.AddComponent<kCameraControl>();
		s.mainCamera.gameObject.AddComponent<pvSceneCameraHelper>();
		s.viewer.AddComponent<kEvents>();
		s.viewer.AddComponent<kControl>();
		s.viewer.AddComponent<kCameraManager>();
		s.viewer.AddComponent<kDownloadManager>();
		s.viewer.AddComponent<kAnimationPlayer>();
		s.viewer.AddComponent<kAudioListener>();
		s.loaderCamera = new GameObject(kConstants.LOADER_CAMERA_OBJECT).AddComponent<Camera>();

		s.gui = new GameObject("GUI");
		s.gui.AddComponent<kControlBar>();
		s.gui.AddComponent<kToolBar>().rect = new Rect(0, 0, 1280, 60);
		s.gui.AddComponent<kMenuButtonBar>().rightTextureRect = new Rect(1220, 660, 60, 60);
		s.gui.AddComponent<kInfoPage>();
		s.gui.AddComponent<kSettingsPage>();
		s.gui.AddComponent<kHelpPage>();
		s.gui.AddComponent<kPopupMenu>();
		s.gui.AddComponent<kWatermark>();
		s.eventGui = new GameObject("eventGUI");
		s.eventGui.AddComponent<EventGUI>();

		s.model = new GameObject("Model");
		// Two materials, since the control items below address material indices 0 and 1.
		s.model.AddComponent<Renderer>().materials = new Material[] { new Material(), new Material() };
		s.aniMat = s.model.AddComponent<AniMat>();
		s.aniMat.AniMatCurve00 = new Vector4(1, 0.5f, 0, 1);
		s.aniMat.AniMatCurve01 = new Vector4(2, 2, 0.25f, 0.5f);
		// Curve 0 drives material 0's _Color and curve 1 drives two properties of material 1;
		// Report prints exactly these properties.
		s.aniMat.AniMatCurveControlItems = new MaterialPropertyControlItem[] {
			new MaterialPropertyControlItem { curveID = 0, materialID = 0, materialPropertyName = "_Color", materialPropertyTypeActiveItem = 0 },
			new MaterialPropertyControlItem { curveID = 1, materialID = 1, materialPropertyName = "_MainTex", materialPropertyTypeActiveItem = 3 },
			new MaterialPropertyControlItem { curveID = 1, materialID = 1, materialPropertyName = "_Glossiness", materialPropertyTypeActiveItem = 6 }
		};
		s.probe = new GameObject("Probe");
		s.probe.AddComponent<Renderer>().materials = new Material[] { new Material() };
		// Program moves the probe to x = 5 at frame 20 while the model stays at the origin, which
		// gives a distance of 5, half of the 0 to 10 range.
		s.lerpColor = s.probe.AddComponent<LerpColorByObjectsDistance>();
		s.lerpColor.transformA = s.model.transform;
		s.lerpColor.transformB = s.probe.transform;
		s.lerpColor.minDistance = 0;
		s.lerpColor.maxDistance = 10;
		s.selectionSnapshots = new GameObject("Snapshots").AddComponent<SelectionSnapshots>();
		s.selectionSnapshots.snapshots = new SnapshotStruct[] { new SnapshotStruct { gameObject = s.model } };

		s.moreScreen = new GameObject("MoreScreen");
		s.moreScreen.AddComponent<FakeApp>();
		// Inactive at first, so Send skips its script until it is turned on.
		s.moreScreen.SetActive(false);
		s.moreScreenOpener = new GameObject("MoreScreenOpener").AddComponent<MoreScreenOpener>();
		s.moreScreenOpener.moreScreenPrefab = s.moreScreen;
		s.moreScreenOpener.holderPortrait = Child("HolderPortrait", s.moreScreenOpener.gameObject);
		s.moreScreenOpener.holderLandscape = Child("HolderLandscape", s.moreScreenOpener.gameObject);

		s.ground = new GameObject("Ground");
		s.ground.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		// A child of the ground with an empty MeshFilter; Report compares its mesh with the
		// ground's.
		s.vegetation = Child("Vegetation", s.ground);
		s.vegetation.AddComponent<MeshFilter>();
		s.particleVegetation = s.vegetation.AddComponent<ParticleVegetation>();

		s.highDetail = new GameObject("HighDetail");
		s.platformDependent = new GameObject("PlatformDependent").AddComponent<PlatformDependentBehaviour>();
		// Only the reported platform is listed; Program sets quality level 3 (Medium) before
		// Start, and Report shows whether highDetail stays active.
		s.platformDependent.platforms = new RuntimePlatform[] { Application.platform };
		s.platformDependent.qualityFilter = new PlatformDependentBehaviourQuality[] { PlatformDependentBehaviourQuality.mediumAndLow };
		s.platformDependent.affectedGameObjects = new GameObject[] { s.highDetail };
		s.platformDependent.affectedBehaviours = new Behaviour[0];
		s.platformDependent.isThisGameObjectAffected = false;

		new GameObject("EventSystem");
		s.quitScreen = new GameObject("QuitScreen");
		s.quitScreen.AddComponent<Camera>();
		s.quitScreenCleaner = s.quitScreen.AddComponent<QuitScreenCleaner>();
		s.quitScreenCleaner.portraitQuit = Child("PortraitQuit", s.quitScreen);
		s.quitScreenCleaner.landscapeQuit = Child("LandscapeQuit", s.quitScreen);
		s.quitScreenCleaner.portraitQuit.SetActive(false);
		s.quitScreenCleaner.landscapeQuit.SetActive(false);

		s.relatedGetter = new GameObject("RelatedGetter").AddComponent<RelatedGetter>();
		s.relatedGetter.sceneId = "heart";
		s.relatedGetter.languages = new string[] { "en", "hu" };

		s.help = new GameObject("StartupHelp");
		s.startupHelp = s.help.AddComponent<StartupHelp>();
		// Once this Animation plays, Program sets the help's destroy flag.
		s.help.AddComponent<Animation>();
		s.startupHelp.centerHelp = Hint("CenterHelp", s.help, 400, 200);
		s.startupHelp.centerHelpVertical = Hint("CenterHelpVertical", s.help, 200, 400);
		s.startupHelp.changeView = Hint("ChangeView", s.help, 200, 50);
		s.startupHelp.quickMenu = Hint("QuickMenu", s.help, 100, 50);
		s.startupHelp.quit = Hint("Quit", s.help, 100, 50);

		s.gu = new GameObject("gu").AddComponent<gu>();
		return s;
	}

	private static GameObject Child(string name, GameObject parent)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent.transform;
		return o;
	}

	// A hint of the startup help: a GUITexture with a blank placeholder texture, hidden at first.
	private static GameObject Hint(string name, GameObject parent, int width, int height)
	{
		GameObject o = Child(name, parent);
		GUITexture texture = o.AddComponent<GUITexture>();
		texture.texture = new Texture2D(width, height);
		texture.enabled = false;
		o.AddComponent<StartupHelpGuiTexturePositioner>().maxLandscapeN = new Vector2(0.3f, 0.3f);
		return o;
	}

	// Calls the message on each enabled script of the active objects; Awake on each of them.
	public static void Send(string message)
	{
		// The script list is taken once, before any call; only public methods with no parameters
		// are found, and scripts without such a method are passed over.
		foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			// Each script is checked again because an earlier call in the same pass can destroy or
			// deactivate it; Awake reaches disabled scripts too, while other messages do not.
			if (script && script.gameObject.activeInHierarchy && (script.enabled || message == "Awake"))
				script.GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(script, null);
		}
	}

	public static void Frame(float deltaTime)
	{
		// Set first so that each Update of the frame reads the same step, which kCameraManager
		// adds to its transition time.
		Time.deltaTime = deltaTime;
		Send("Update");
		Send("OnGUI");
		Send("OnPreCull");
	}
}

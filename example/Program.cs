/*
 * Runs the example from start to end. It builds the scene, hands in the external settings from
 * settings.json, and sends Awake and OnEnable. It then sets the quality level and starts a camera
 * transition through the services registered in k, and only after that sends Start. Next it steps
 * up to 50 frames of 0.1 s and calls the scripts' public actions once each, and after each step
 * Report prints only the states that changed since the previous report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;

// The start: builds the scene, runs the engine's loop, presses the scripts' buttons once each and
// prints what changed.
public static class Program
{
	/// <summary>
	/// The last printed value of each state, kept across reports; it starts empty, so the first
	/// report prints every state.
	/// </summary>
	private static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	public static void Main()
	{
		ExampleScene s = ExampleScene.Build();
		// Read from beside the executable before any Awake; a missing file throws and ends the
		// run.
		kData.service = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
		ExampleScene.Send("Awake");
		ExampleScene.Send("OnEnable");
		// The k fields are set only by the Awake sent above and are null before it; Medium gives
		// quality level 3.
		k.performance.SetLevel(PerformanceLevel.Medium);
		// At 0.1 s per frame, the transition ends once the summed frame times reach its 1 second.
		k.cameraManager.StartTransition(s.loaderCamera, s.mainCamera, 1f);
		Emit(s);
		ExampleScene.Send("Start");
		Report(s, "started");
		// Stops early once the startup help is destroyed, since a destroyed object tests false.
		for (int frame = 0; frame < 50 && s.help; frame++)
		{
			// As the scene's animations would: the curves and the probe move, the fade ends.
			if (frame == 20)
			{
				s.aniMat.AniMatCurve00 = new Vector4(0, 0.5f, 1, 1);
				s.probe.transform.localPosition = new Vector3(5, 0, 0);
				Emit(s);
				s.particleVegetation.refresh = true;
				Report(s, "before frame 20: particles emitted, vegetation refresh set");
			}
			// The stub's Animation stays playing once started, so from then on destroy is set
			// before every frame.
			if (s.help.GetComponent<Animation>().isPlaying) s.startupHelp.destroy = true;
			ExampleScene.Frame(0.1f);
			Report(s, "frame " + frame);
		}

		s.moreScreenOpener.OpenCloseMoreScreen(true);
		Report(s, "more screen opened");
		s.moreScreenOpener.OpenCloseMoreScreen(false);
		Report(s, "more screen closed");
		s.gu.OpenPlayAndroid();
		s.gu.OpenPlayIos();
		s.gu.OpenPlay("more");
		// Captures at the first position and then moves the model to (0, 3, 0), so that Report can
		// show what restoring index 0's transform does.
		s.selectionSnapshots.CaptureSnapshot(0);
		s.model.transform.localPosition = new Vector3(0, 3, 0);
		Report(s, "snapshot captured, model moved");
		s.selectionSnapshots.RestoreSnapshot(0, "transform");
		Report(s, "snapshot restored");
		s.quitScreenCleaner.DoQuitScreen();
		Report(s, "quit screen");
		while (!Application.hasQuit) ExampleScene.Frame(1f);
	}

	// Prints one line for each state that changed since the last report.
	private static void Report(ExampleScene s, string step)
	{
		Material[] model = s.model.GetComponent<Renderer>().materials;
		GameObject[] hints = { s.startupHelp.centerHelp, s.startupHelp.centerHelpVertical, s.startupHelp.changeView, s.startupHelp.quickMenu, s.startupHelp.quit };
		Dictionary<string, string> state = new Dictionary<string, string> {
			["related scenes"] = string.Join(", ", s.relatedGetter.relateds.Select(r => r.category + "/" + r.sceneId)),
			["related files"] = string.Join(", ", Directory.Exists("Assets/Resources/RelatedPictures") ? Directory.GetFiles("Assets/Resources/RelatedPictures").Select(Path.GetFileName).OrderBy(f => f) : new string[0]),
			["model colour"] = Show(model[0].GetColor("_Color")),
			["model texture scale, offset, gloss"] = Show(model[1].GetTextureScale("_MainTex")) + " " + Show(model[1].GetTextureOffset("_MainTex")) + " " + model[1].GetFloat("_Glossiness"),
			["probe colour by distance"] = Show(s.probe.GetComponent<Renderer>().materials[0].GetColor("_Color")),
			["vegetation mesh is the ground's"] = (s.vegetation.GetComponent<MeshFilter>().sharedMesh == s.ground.GetComponent<MeshFilter>().sharedMesh).ToString(),
			["vegetation particles, refresh"] = s.vegetation.particleEmitter.particles.Length + ", " + s.particleVegetation.refresh,
			["high detail active"] = s.highDetail.activeSelf.ToString(),
			["startup help layer"] = s.help.layer + ", hints' " + string.Join(" ", hints.Select(h => h.layer)),
			["startup help hints shown"] = string.Join(" ", hints.Where(h => h.guiTexture.enabled).Select(h => h.name + Show(h.guiTexture.pixelInset))),
			["startup help fading"] = s.help.GetComponent<Animation>().isPlaying.ToString(),
			["startup help in the scene"] = ((bool) s.startupHelp).ToString(),
			["texts, windows"] = kGlobals.texts + ", " + kGlobals.windowsVisible,
			["GUI parts shown"] = string.Join(" ", s.gui.GetComponentsInChildren(typeof(Behaviour)).Concat(s.eventGui.GetComponentsInChildren(typeof(Behaviour))).Cast<Behaviour>().Where(b => b.enabled).Select(b => b.GetType().Name)),
			["GUI active"] = s.gui.activeSelf.ToString(),
			["more screen open, size"] = s.moreScreen.activeSelf + ", " + s.moreScreen.GetComponent<FakeApp>().screenWidth + "x" + s.moreScreen.GetComponent<FakeApp>().screenHeight,
			["more screen holders portrait, landscape"] = s.moreScreenOpener.holderPortrait.activeSelf + ", " + s.moreScreenOpener.holderLandscape.activeSelf,
			["quality level"] = QualitySettings.GetQualityLevel().ToString(),
			["model position"] = Show(s.model.transform.localPosition),
			["shaders' world to camera translation"] = Show(Shader.GetGlobalMatrix("_World2Camera").column3),
			["active root objects"] = string.Join(" ", UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Where(t => !((Transform) t).parent).Select(t => t.name))
		};
		foreach (KeyValuePair<string, string> entry in state)
		{
			string before;
			// A key never seen before, or one whose value changed, is printed; the step's header
			// goes out once, before the first such line, and not at all when nothing changed.
			if (!shown.TryGetValue(entry.Key, out before) || before != entry.Value)
			{
				if (step != null) Console.WriteLine("== " + step);
				step = null;
				Console.WriteLine(entry.Key + ": " + entry.Value);
			}
			shown[entry.Key] = entry.Value;
		}
	}

	// As the engine's emitter would: particles emitted together, with the same energy.
	private static void Emit(ExampleScene s)
	{
		// Particle is a struct, so the ten entries are separate copies, each with energy 2.
		s.vegetation.particleEmitter.particles = Enumerable.Repeat(new Particle { energy = 2, startEnergy = 2 }, 10).ToArray();
	}

	private static string Show(object value)
	{
		// Reads public fields only, so properties such as Rect.top are left out, and a value with
		// no public fields shows as ().
		return "(" + string.Join(" ", value.GetType().GetFields().Select(f => f.GetValue(value))) + ")";
	}
}

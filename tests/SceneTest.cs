using LitJson;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and builds it as the example does.
public abstract class SceneTest
{
	protected readonly ExampleScene s;

	protected SceneTest()
	{
		Engine.Reset();
		kGlobals.texts = true;
		kGlobals.windowsVisible = true;
		kData.service = null;
		s = ExampleScene.Build();
		ExampleScene.Send("Awake");
		ExampleScene.Send("OnEnable");
	}

	protected static void HandInSettings()
	{
		kData.service = JsonMapper.ToObject("{\"settings\": {\"relatedImgAddress\": \"/pictures\"}}");
	}
}

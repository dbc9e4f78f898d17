/*
 * Checks small framework helpers on the scene SceneTest builds: JSON cleaning and string values,
 * the blank-string test, the camera transition's timing and how performance levels map onto the
 * quality filters.
 */
using LitJson;
using UnityEngine;
using Xunit;

public class FrameworkTests : SceneTest
{
	[Fact]
	public void kJson_cleans_around_the_text_and_gives_string_values()
	{
		// The JSON is wrapped in a byte-order mark, white space, a label before the first brace
		// and a markup comment after the last, and all of it has to be cut away before the parse
		// can succeed.
		JsonData data = JsonMapper.ToObject(kJson.CleanJsonDataString("\uFEFF \r\nanswer: {\"a\": {\"b\": \"x\"}, \"n\": 3}\n<!-- -->"));
		Assert.Equal("x", kJson.JsonToString(data["a"]["b"]));
		Assert.Equal("3", kJson.JsonToString(data["n"]));
		Assert.Equal("", kJson.JsonToString(null));
	}

	[Fact]
	public void kUtils_StringEmpty_is_true_for_null_empty_or_white_space()
	{
		Assert.True(kUtils.StringEmpty(null) && kUtils.StringEmpty("") && kUtils.StringEmpty(" \t\n"));
		Assert.False(kUtils.StringEmpty(" a "));
	}

	[Fact]
	public void kCameraManager_ends_the_transition_when_its_time_is_up()
	{
		// A 0.25 s transition is still running after 0.2 s and has ended after 0.3 s.
		k.cameraManager.StartTransition(s.loaderCamera, s.mainCamera, 0.25f);
		ExampleScene.Frame(0.2f);
		Assert.Same(s.loaderCamera, k.cameraManager.GetCurrentTransition().fromCamera);
		ExampleScene.Frame(0.1f);
		Assert.Null(k.cameraManager.GetCurrentTransition());
	}

	[Theory]
	[InlineData(PerformanceLevel.Low, PlatformDependentBehaviourQuality.low)]
	[InlineData(PerformanceLevel.Medium, PlatformDependentBehaviourQuality.medium)]
	[InlineData(PerformanceLevel.High, PlatformDependentBehaviourQuality.high)]
	public void kPerformance_levels_are_the_quality_levels_that_the_filters_match(PerformanceLevel level, PlatformDependentBehaviourQuality quality)
	{
		k.performance.SetLevel(level);
		Assert.True(s.platformDependent.IsQualityMatch(quality));
	}
}

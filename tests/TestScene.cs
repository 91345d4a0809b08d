/*
 * Checks the small test scene. Build sets the shared testScene flag, builds the scene and returns
 * the jumper, and each test drives it through Program.Do commands.
 */
using UnityEngine;
using Xunit;

public class TestSceneTests
{
	static GameObject Build()
	{
		Program.testScene = true;
		Scenes.BuildTests();
		return GameObject.Find("jumper");
	}

	[Fact]
	public void UpJumpsThenFallsToTheGround()
	{
		GameObject jumper = Build();
		Program.Do("up");
		Program.Do("wait 30");
		float high = jumper.transform.position.y;
		Assert.True(high > 0.5f);
		Program.Do("wait 150");
		// Checked twice, after 150 and again 60 waits later, so the jumper must come to rest on
		// the ground and stay there rather than pass through it.
		Assert.Equal(0, jumper.transform.position.y, 2);
		Program.Do("wait 60");
		Assert.Equal(0, jumper.transform.position.y, 2);
	}

	[Fact]
	public void ClickMovesAndScalesThenResets()
	{
		GameObject move = Build();
		Program.Do("click");
		Program.Do("wait 70");
		// After one click the move object ends at (2, 0, 2) and the scale object back at scale 1;
		// a second click puts the move object at (-2, 0, 0).
		Assert.Equal(new Vector3(2, 0, 2).ToString(), GameObject.Find("moveObj").transform.position.ToString());
		Assert.Equal(1, GameObject.Find("scaleObj").transform.localScale.x, 3);
		Program.Do("click");
		Assert.Equal(new Vector3(-2, 0, 0).ToString(), GameObject.Find("moveObj").transform.position.ToString());
	}

	[Fact]
	public void PressAndReleaseResizeTheButton()
	{
		Build();
		RectTransform rect = GameObject.Find("button").GetComponent<RectTransform>();
		Program.Do("press");
		Assert.Equal(160, rect.sizeDelta.x);
		Program.Do("release");
		Assert.Equal(130, rect.sizeDelta.y);
	}
}

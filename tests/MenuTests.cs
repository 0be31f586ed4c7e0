/*
 * Checks the Menu scene Host.Start opens: loading text, link, dimming lights, circling camera, and
 * ads setup surviving the load of Game.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void PlayShowsLoadingTextAndLoadsGame()
	{
		Do("click MenuManager.ShowText", "show Loading Text");
		// ".*" takes the rest of Show's line.
		Assert.Equal(1, Printed("Loading Text: active True, .*"));
		Do("click MenuManager.LoadGame", "wait 0.1");
		Assert.NotNull(Find("Game Controller"));
		Assert.Null(Find("Menu"));
	}

	[Fact]
	public void LinkOpensGivenUrl()
	{
		Do("click OpenLink.OpenUrlLink https://example.com/more");
		Assert.Equal(1, Printed("open: https://example.com/more"));
	}

	[Fact]
	public void MenuLightsDimToZeroAndComeBack()
	{
		Light[] lights = Get<LightMenu>("Menu Lights").lights;
		Assert.True(Until(60, () => lights.Any(l => l.intensity == 0)));
		Assert.True(Until(2, () => lights.All(l => l.intensity == 1)));
	}

	[Fact]
	public void MenuCameraCirclesItsStartPoint()
	{
		Vector3 start = new Vector3(0, 1, -10), before = Find("Main Camera").transform.position;
		for(int i=0; i<3; i++)
		{
			Do("wait 1.3");
			Vector3 p = Find("Main Camera").transform.position;
			// One unit from (0, 1, -10) with z fixed: a circle in the x-y plane.
			Assert.Equal(1, Vector3.Distance(p, start), 3);
			Assert.Equal(-10, p.z, 3);
			Assert.NotEqual(before, p);
			before = p;
		}
	}

	[Fact]
	public void AdsInitStaysThroughGameLoad()
	{
		// Loading drops every object not marked kept, so Ads Init must be kept.
		Game();
		Assert.NotNull(Find("Ads Init"));
		Assert.True(Advertisement.isInitialized);
	}
}

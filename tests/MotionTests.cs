/*
 * Checks movement driven by per-frame updates: traffic cars walking their waypoint loop, siren and
 * light blinking, the guidance arrow's target, the turning vehicle stand and orbiting demo camera,
 * and reading terrain texture weights at a world point.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MotionTests : GameTest
{
	[Fact]
	public void TrafficCarsFollowTheirPathAndWrapRound()
	{
		Run("load GamePlay");
		var forward = Get<MyWayPoint>("trafficCar1");
		var reverse = Get<MyWayPoint>("trafficCar2");
		// The two cars start at waypoint indexes 0 and 2 and step in opposite directions.
		Assert.Equal((0, 2), (forward.num, reverse.num));
		Run("wait 6");
		Assert.Equal((1, 0), (forward.num, reverse.num));
		Assert.True(Off(forward.gameObject, Find("waypoint2").transform.position) < 1e-3);
		// By 9 s the reverse car has wrapped from 0 back to 2, and by 12 s the forward car is back
		// at 0.
		Run("wait 3");
		Assert.Equal(2, reverse.num);
		Run("wait 3");
		Assert.Equal(0, forward.num);
	}

	[Fact]
	public void LightsSirenAndArrowsMove()
	{
		Run("load GamePlay", "wait 0.06");
		// After the 0.06 s offset, each 0.1 s step lands inside one siren phase, and the four
		// patterns follow in this order.
		foreach (var pattern in new[] { "1100", "0010", "0011", "1000" }) {
			Run("wait 0.1");
			Assert.Equal(pattern, string.Concat(Enumerable.Range(1, 4).Select(i => Shown("siren" + i) ? "1" : "0")));
		}
		var light = Get<Light>("blinkingLight");
		Assert.True(light.enabled);
		Run("wait 0.3");
		Assert.False(light.enabled);
		Run("wait 0.5");
		Assert.True(light.enabled);

		// With the stop zone hidden, only LookAtMe names the arrow's target.
		SceneManager.LoadScene("GamePlay");
		Find("stopZone").SetActive(false);
		Run("wait 0.02");
		Assert.True(Off(Find("arrow"), Find("LookAtMe").transform.position) < 1e-4);
	}

	[Fact]
	public void VehicleStandTurnsAndDemoCameraOrbits()
	{
		Run("load VehicleSelection", "wait 1");
		Vector3 car = Find("car").transform.forward, camera = Find("DemoCamera").transform.position;
		// 51 frames of 0.02 s at 50 and 20 degrees a second.
		Assert.Equal(51, Math.Atan2(car.x, car.z) * 180 / Math.PI, 1);
		// The angle is taken from the camera toward the origin, and a magnitude of 6 keeps the
		// orbit at a fixed radius.
		Assert.Equal(20.4, Math.Atan2(-camera.x, -camera.z) * 180 / Math.PI, 1);
		Assert.Equal(6, camera.magnitude, 3);
	}

	[Fact]
	public void TerrainSurfaceMixesLayersAtAWorldPoint()
	{
		Run("load GamePlay");
		var terrain = Terrain.activeTerrain;
		// Moving the terrain to x = 100 checks that the lookup works relative to the terrain's
		// position.
		terrain.transform.position = new Vector3(100, 0, 0);
		Assert.Equal(new[] { 1f, 0f }, TerrainSurface.GetTextureMix(new Vector3(125, 0, 75)));
		// At (175, 75) the weights are 0.2 and 0.8, so the main texture is index 1.
		Assert.Equal(new[] { 0.2f, 0.8f }, TerrainSurface.GetTextureMix(new Vector3(175, 0, 75)));
		Assert.Equal(1, TerrainSurface.GetMainTexture(new Vector3(175, 0, 75)));
		// Equal weights written at alphamap offset (1, 1) change the answer to 0, so that is the
		// sample this point reads, and a tie resolves to the lower index.
		terrain.terrainData.SetAlphamaps(1, 1, new float[,,] { { { 0.5f, 0.5f } } });
		Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(175, 0, 75)));
	}
}

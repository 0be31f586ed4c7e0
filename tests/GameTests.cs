/*
 * Plays the Game scene through the host's commands and checks what the game scripts do: looking
 * round by drag, camera mode, battery, clock and nights, the lose sequence, pause, scene changes,
 * scary sounds and ads. Play's constructor resets the engine and opens the Menu, then this
 * constructor loads Game and waits 3 seconds, so each test starts from fresh objects there. Time
 * moves only through waits and Until, one 60 Hz frame per step, and printed lines such as "ad:
 * video" are counted in the captured output.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {

	public GameTests() { Game(); }

	[Fact]
	public void DragTurnsPlayerView()
	{
		// A move of 128 by 72 pixels, a tenth of the 1280 by 720 screen each way, should turn yaw
		// from 180 to 198 and pitch to 351, which eulerAngles gives for -9.
		Do("drag 640 360 768 432");
		Assert.Equal(198, Angles("Player View").y, 2);
		Assert.Equal(351, Angles("Player View").x, 2);
	}

	[Fact]
	public void DragIsClampedAndOffInCameraMode()
	{
		// A corner-to-corner drag each way must stop at the expected limits, and in camera mode a
		// drag must leave the view alone.
		Do("drag 0 0 1280 720");
		Assert.Equal(new Vector3(351, 204, 0).ToString(), Angles("Player View").ToString());
		Do("drag 1280 720 0 0");
		Assert.Equal(new Vector3(9, 151, 0).ToString(), Angles("Player View").ToString());
		Do("click GameController.CameraMode", "drag 0 0 1280 720");
		Assert.Equal(151, Angles("Player View").y, 2);
	}

	[Fact]
	public void CamerasMoveMainCameraAndSwing()
	{
		Do("click GameController.CameraMode", "wait 0.1");
		Assert.True(Find("Camera Panel").activeSelf);
		Assert.False(Find("Tap Button").activeSelf);
		Transform cam = Find("Main Camera").transform;
		Assert.Equal("Camera 0", cam.parent.name);
		Assert.Equal(16, cam.rotation.eulerAngles.x, 2);
		float[] yaws = Enumerable.Range(0, 8).Select(i => { Do("wait 1"); return cam.rotation.eulerAngles.y; }).ToArray();
		Assert.All(yaws, y => Assert.InRange(y, 180 - 17.01f, 180 + 17.01f));
		Assert.True(yaws.Max() - yaws.Min() > 5);
		Find("Camera 3").transform.rotation = Quaternion.Euler(10, 0, 5);
		Do("click GameController.SwitchCamera 3", "wait 1");
		Assert.Equal(Find("Camera 3").transform.position, cam.position);
		Assert.Equal(10, Angles("Camera 3").x, 2);
		Assert.Equal(5, Angles("Camera 3").z, 2);
		Do("click GameController.ExitCameraMode");
		Assert.Equal("Player View", cam.parent.name);
		Assert.False(Get<CamRotation>("Camera 3").isActive);
		Assert.True(Find("Tap Button").activeSelf);
	}

	[Fact]
	public void BatteryDischargesInCameraModeAndChargesTwiceAsFast()
	{
		Image bar = Get<Image>("Battery Bar");
		Do("click GameController.CameraMode", "wait 60");
		// Losing a fifth in 60 seconds and regaining it in 30 means charging at twice the rate of
		// discharge.
		Assert.InRange(bar.fillAmount, .795f, .805f);
		Do("click GameController.ExitCameraMode", "wait 30");
		Assert.InRange(bar.fillAmount, .99f, 1.01f);
	}

	[Fact]
	public void BatteryFlickersAtHalfAndLosesWhenEmpty()
	{
		Light[] lights = Get<BatterySystem>("Battery").pointLights;
		Do("click GameController.CameraMode");
		// At a fifth per minute the bar reaches half at 150 seconds, so the lights must hold full
		// intensity through 149 and dim within 6 more; empty, at 300, brings the loss.
		Assert.False(Until(149, () => lights.Any(l => l.intensity < 1)));
		Assert.True(Until(6, () => lights.Any(l => l.intensity < 1)));
		Assert.False(GameController.Instance.isLose);
		Assert.True(Until(150, () => GameController.Instance.isLose));
		Assert.True(Until(20, () => Find("Screamer 0").activeSelf || Find("Screamer 1").activeSelf));
	}

	[Fact]
	public void ClockRunsAndNightChanges()
	{
		Do("wait 60");
		Assert.Equal("01:00", Get<Text>("Clock").text);
		Do("click GameController.CameraMode");
		// Camera mode is entered first so the night change can be seen turning it off.
		Get<NightSystem>("Nights").time = 25199;
		Do("wait 3");
		Assert.Equal("Night: 2", Get<Text>("Night Text").text);
		Assert.False(Find("Camera Panel").activeSelf);
		Assert.True(Find("Bot 0").activeSelf);
		Assert.Equal(1, Printed("ad: video"));
	}

	[Fact]
	public void NightsBringTheirBotsAdsAndWin()
	{
		Assert.Equal(0, Printed("ad: video"));
		// Active bots for nights 2 to 7 in turn; each night change also adds one ad.
		int[] bots = { 1, 2, 2, 3, 3, 3 };
		for(int night=2; night<=7; night++)
		{
			Get<NightSystem>("Nights").time = 25199;
			// Bot 0 returning to Start 0 marks that the night change has happened.
			Assert.True(Until(3, () => Vector3.Distance(Find("Start 0").transform.position, Find("Bot 0").transform.position) < .1f));
			Assert.Equal(bots[night - 2], Enumerable.Range(0, 3).Count(i => Find("Bot " + i).activeSelf));
			Do("wait 1");
			Assert.Equal(night - 1, Printed("ad: video"));
		}
		Get<NightSystem>("Nights").time = 25199;
		Do("wait 3");
		Assert.Equal("You Win! ", Get<Text>("Night Text").text);
	}

	[Fact]
	public void UnwatchedBotReachesRoomAndLoses()
	{
		// Switching to Camera 6 leaves Bot 0 unwatched, and it must reach the Room within 40
		// seconds.
		Do("click GameController.CameraMode", "click GameController.SwitchCamera 6");
		Assert.True(Until(40, () => !Find("Bot 0").activeSelf));
		Assert.True(GameController.Instance.isLose);
		Assert.True(Until(20, () => Find("Screamer 0").activeSelf));
	}

	[Fact]
	public void WatchedBotStopsAndFacesCamera()
	{
		Transform bot = Find("Bot 0").transform;
		Do("click GameController.CameraMode", "wait 0.1");
		Vector3 p = bot.position, look = Find("Camera 0").transform.position - p;
		Do("wait 1");
		Assert.True(bot.GetComponent<NavMeshAgent>().isStopped);
		Assert.Equal(p, bot.position);
		// The expected yaw is the Atan2 of x over z that LookAt uses, from the bot toward Camera
		// 0.
		Assert.Equal(Mathf.Atan2(look.x, look.z) * Mathf.Rad2Deg, bot.rotation.eulerAngles.y, 2);
		Do("click GameController.SwitchCamera 6", "wait 1");
		Assert.False(bot.GetComponent<NavMeshAgent>().isStopped);
		Assert.NotEqual(p, bot.position);
	}

	[Fact]
	public void LoseScaresThenShowsDeathPanelAndAd()
	{
		Do("click GameController.CameraMode", "click GameController.Lose 1");
		// The scream must come after 4.9 seconds, within the next 15, and once only.
		Assert.False(Until(4.9f, () => Printed("sound: scream") > 0));
		Assert.True(Until(15, () => Printed("sound: scream") == 1));
		Transform cam = Find("Main Camera").transform;
		Assert.Equal("Player View", cam.parent.name);
		Assert.NotEqual(Vector3.zero, cam.localPosition);
		Assert.True(Find("Screamer 1").activeSelf);
		Assert.False(Get<Canvas>("Main Canvas").enabled);
		Assert.True(Get<Canvas>("Pause Canvas").enabled);
		// The camera must be back at local zero by 2.1 seconds, the death panel must appear
		// between 2.1 and 2.6, and the ad between 2.6 and 4.7.
		Do("wait 2.1");
		Assert.Equal(Vector3.zero, cam.localPosition);
		Assert.False(Find("Death Panel").activeSelf);
		Do("wait 0.5");
		Assert.True(Find("Death Panel").activeSelf);
		Assert.Equal(0, Printed("ad: video"));
		Do("wait 2.1");
		Assert.Equal(1, Printed("ad: video"));
	}

	[Fact]
	public void LoseRunsOnceAndNightChangeCancelsIt()
	{
		Do("click GameController.Lose 0");
		// A night change right after Lose must cancel it; later, of two Lose calls only the first
		// counts, giving one scream with Screamer 1 hidden.
		Get<NightSystem>("Nights").time = 25199;
		Do("wait 25");
		Assert.Equal(0, Printed("sound: scream"));
		Do("click GameController.Lose 0", "click GameController.Lose 1", "wait 25");
		Assert.Equal(1, Printed("sound: scream"));
		Assert.False(Find("Screamer 1").activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndClock()
	{
		Do("click GameController.PauseOn", "wait 0.1");
		float clock = Get<NightSystem>("Nights").time;
		// Waits still step frames while paused, but timeScale 0 makes deltaTime 0, so the clock
		// must not move.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Get<Canvas>("Pause Canvas").enabled);
		Assert.True(Find("Pause Panel").activeSelf);
		Do("wait 5");
		Assert.Equal(clock, Get<NightSystem>("Nights").time);
		Do("click GameController.PauseOff", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<Canvas>("Main Canvas").enabled);
		Assert.False(Find("Pause Panel").activeSelf);
		Assert.True(Get<NightSystem>("Nights").time > clock);
	}

	[Fact]
	public void RestartAndExitLoadScenesAndResumeTime()
	{
		GameController first = GameController.Instance;
		Do("click GameController.PauseOn", "click GameController.RestartScene", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		// RestartScene builds Game anew, so Instance must be a new controller; both scene changes
		// must also undo the pause's timeScale.
		Assert.NotSame(first, GameController.Instance);
		Do("click GameController.PauseOn", "click GameController.ExitGame", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Find("Menu"));
		Assert.Null(Find("Game Controller"));
	}

	[Fact]
	public void ScarySoundsPlayInTurnAfterTheirDelays()
	{
		// The first creak already played during the constructor's 3 second wait; the whisper must
		// follow between 6.9 and 7.1 seconds later.
		Assert.Equal(1, Printed("sound: creak"));
		Do("wait 6.9");
		Assert.Equal(0, Printed("sound: whisper"));
		Do("wait 0.2");
		Assert.Equal(1, Printed("sound: whisper"));
	}

	[Fact]
	public void ShowAdStartsOneWaitAtATime()
	{
		// A second ShowAd while the first is waiting must not add another ad.
		Do("click Ads.ShowAd", "click Ads.ShowAd", "wait 1");
		Assert.Equal(1, Printed("ad: video"));
	}
}

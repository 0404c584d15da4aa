using UnityEngine;
using Xunit;
using static RaceScene;

public class MenuTests : SceneTest
{
	/// <summary>A locked car button with its SetUnlock child and the unlock panel.</summary>
	static SetUnlock LockedCar(out UnlockCar unlock, out GameObject notEnough)
	{
		SelectCarButton car = Button<SelectCarButton>("car");
		car.value = 1;
		car.rollcage = CarPrefab(1);
		Text("Unlock", car.transform);
		SetUnlock set = Go("unlock", car.transform).AddComponent<SetUnlock>();
		set.unlockScreen = Go("unlockScreen", null, false);
		unlock = Go("unlockCar", set.unlockScreen.transform).AddComponent<UnlockCar>();
		unlock.notEnough = notEnough = Go("notEnough", set.unlockScreen.transform, false);
		set.unlock = unlock;
		car.gameObject.SetActive(true);
		return set;
	}

	[Fact]
	public void UnlockingACarWithEnoughScoreSpendsItAndUnlocksTheButton()
	{
		PlayerPrefs.SetInt("score", 20000);
		SetUnlock set = LockedCar(out UnlockCar unlock, out GameObject notEnough);
		Assert.False(set.transform.parent.collider.enabled);
		Click(set);
		Click(unlock);
		Scene.Frame();
		Assert.Equal(5000, PlayerPrefs.GetInt("score"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockCar1"));
		Assert.True(set.transform.parent.GetComponent<SelectCarButton>().unlocked);
		Assert.True(set.transform.parent.collider.enabled);
		Assert.False(notEnough.activeSelf);
	}

	[Fact]
	public void UnlockingACarWithTooLittleScoreShowsNotEnough()
	{
		PlayerPrefs.SetInt("score", 100);
		SetUnlock set = LockedCar(out UnlockCar unlock, out GameObject notEnough);
		Click(set);
		Scene.Frame();
		Assert.True(notEnough.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("score"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockCar1"));
	}

	[Fact]
	public void OpenSceneButtonShowsLoadingAndLoadsItsScene()
	{
		LoadingScreen loading = Go("loading").AddComponent<LoadingScreen>();
		loading.overlay = Go("overlay", loading.transform, false);
		OpenSceneButton open = Button<OpenSceneButton>("start");
		open.scene = "Track1";
		open.gameObject.SetActive(true);
		Click(open);
		Assert.True(loading.overlay.activeSelf);
		Assert.Equal("Track1", Application.loadedLevelName);
		Assert.False(open);
	}
}

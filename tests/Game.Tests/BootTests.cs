/*
 * Two xUnit checks run the game through the test engine. The first follows SceneFading's black
 * overlay from darkening through a plain and an async scene load to cleared. The second shows the
 * sound setting pausing AudioListener, SoundController switching its sound objects, a FadeImage
 * fading, and SaveMeDone's resume undoing a pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
	[Fact]
	public void J02_SceneFadeGoesBlackLoadsAndClears()
	{
		World.Boot();
		SceneFading fade = SceneFading.Instance;
		fade.LoadLevel("SelectLevel");
		Engine.Step(5);
		Assert.True(fade.blackScene.color.a > 0.3f);
		Engine.Run(1f);
		Assert.Equal("SelectLevel", SceneManager.GetActiveScene().name);
		Assert.False(fade.blackScene.gameObject.activeSelf);
		Assert.Equal(0f, fade.blackScene.color.a);

		fade.LoadLevelAsync("Lobby");
		Engine.Run(1.5f);
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.False(fade.blackScene.gameObject.activeSelf);
		Assert.Same(fade, SceneFading.Instance);
	}

	[Fact]
	public void J03_SoundSettingPausesAndResumes()
	{
		World.Reset();
		// Sound is set off before Scenes.Start, so the listener starts paused; switching it to 1
		// later unpauses it while frames run.
		PlayerPrefs.SetInt("sound", 0);
		Scenes.Start();
		Assert.True(AudioListener.pause);
		SoundController sound = SoundController.instance;
		sound.PlaySound(3);
		Assert.True(sound.listSound[3].activeSelf);
		Assert.True(AudioListener.pause);
		sound.StopSound(3);
		Assert.False(sound.listSound[3].activeSelf);
		sound.PlaySound(1);
		sound.StopAllSound();
		Assert.DoesNotContain(sound.listSound, s => s.activeSelf);

		GameObject splash = new GameObject("fade");
		FadeImage image = splash.AddComponent<FadeImage>();
		image.sprite = splash.AddComponent<SpriteRenderer>();
		image.duration = 1.5f;
		PlayerPrefs.SetInt("sound", 1);
		Engine.Run(0.75f);
		Assert.False(AudioListener.pause);
		// At 0.75 seconds, half the 1.5-second duration, the sprite's alpha must be mid-fade.
		Assert.InRange(image.sprite.color.a, 0.3f, 0.7f);

		AudioListener.pause = true;
		Time.timeScale = 0;
		Constants.isGamePaused = true;
		GameObject popup = new GameObject("savemeDone");
		popup.AddComponent<SaveMeDone>().ClickResume();
		Assert.False(AudioListener.pause);
		Assert.False(popup.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Constants.isGamePaused);
	}
}

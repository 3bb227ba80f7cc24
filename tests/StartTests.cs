using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StartTests
{
	[Fact]
	public void TitleFadesInAndShowsContinueOnlyForASavedStage()
	{
		Play.Start();
		Assert.False(Play.Active("StartButton"));
		Engine.Run(3f);
		Assert.Equal(1f, GameObject.Find("Background").GetComponent<UISprite>().alpha, 2);
		Assert.True(Play.Active("StartButton") && Play.Active("OptionButton") && Play.Active("TitleLabel"));
		Assert.False(Play.Active("ContinueButton"));

		Play.Start("opening", () => PlayerPrefs.SetInt("game-stage", 2));
		Engine.Run(3f);
		Assert.True(Play.Active("ContinueButton"));
	}

	[Fact]
	public void NewGameSavesStageZeroAndOpensTheIntro()
	{
		Play.Start("opening", () => { PlayerPrefs.SetInt("game-stage", 4); PlayerPrefs.SetInt("game-player-hp", 50); });
		Engine.Run(3f);
		Play.Tap("StartButton");
		Engine.Step();
		Assert.Equal("OpeningAni", Play.Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("game-stage"));
		Assert.Equal(0, PlayerPrefs.GetInt("game-player-hp"));
	}

	[Fact]
	public void ContinueGoesThroughIntroAndLoadingToMainAtTheSavedStage()
	{
		Play.Start("opening", () => PlayerPrefs.SetInt("game-stage", 2));
		Engine.Run(3f);
		Play.Tap("ContinueButton");
		Engine.Step();
		for (int i = 0; i < 3; i++) Play.Tap("NextButton");
		Engine.Step();
		Assert.Equal("Loading", Play.Scene);
		Engine.Run(0.5f);
		Assert.Equal("main", Play.Scene);
		Assert.Equal(2, GlobalGameData.instance.Stage);
	}

	[Fact]
	public void EraseSavedDataStartsAfreshAndHidesContinueAtTheNextTitle()
	{
		Play.Start("opening", () => { PlayerPrefs.SetInt("game-stage", 2); PlayerPrefs.SetInt("Player Gold", 500); PlayerPrefs.SetInt("Player MCube", 900); });
		Engine.Run(3f);
		Play.Tap("OptionButton");
		Play.Tap("ResetButton");
		Assert.False(PlayerPrefs.HasKey("game-stage"));
		Play.Tap("CancelButton");
		Play.Tap("StartButton");
		Assert.Equal(0, GlobalGameData.instance.GCube + GlobalGameData.instance.MCube);
		Assert.Equal(0, PlayerPrefs.GetInt("Player Gold") + PlayerPrefs.GetInt("Player MCube"));

		Engine.Reset();
		Scenes.RegisterAll();
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		Engine.Run(3f);
		Assert.False(Play.Active("ContinueButton"));
	}

	[Fact]
	public void TitleOptionsAreSavedAndApplied()
	{
		Play.Start();
		Engine.Run(3f);
		Play.Tap("OptionButton");
		Assert.True(Play.Active("OptionPanel/OptionButtons/MusicButton/EnableMark"));
		Play.Tap("MusicButton");
		Play.Tap("SfxButton");
		Assert.False(Play.Active("OptionPanel/OptionButtons/MusicButton/EnableMark"));
		Assert.False(AudioManager.instance.IsEnabledMusic);
		Assert.False(AudioManager.instance.IsEnabledSfx);
		Assert.Equal(0, PlayerPrefs.GetInt("audio-enable-music"));
		Play.Tap("CancelButton");
		Assert.False(Play.Active("OptionPanel"));
	}

	[Fact]
	public void LanguageFollowsTheSystemLanguage()
	{
		Play.Start();
		Engine.Run(3f);
		Assert.Equal("Cube Hunter", Play.Text("TitleLabel"));
		Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
		try
		{
			Play.Start();
			Engine.Run(3f);
			Assert.Equal("큐브 헌터", Play.Text("TitleLabel"));
		}
		finally { Environment.SetEnvironmentVariable("LANG", null); Localization.language = "English"; }
	}

	[Fact]
	public void IntroShowsOneImageAfterAnotherThenLoads()
	{
		Play.Start("OpeningAni");
		Assert.True(Play.Active("Comic1") && !Play.Active("Comic2"));
		Play.Tap("NextButton");
		Assert.True(Play.Active("Comic2") && !Play.Active("Comic1"));
		Play.Tap("NextButton");
		Play.Tap("NextButton");
		Engine.Step();
		Assert.Equal("Loading", Play.Scene);
	}

	[Fact]
	public void LoadingAnimatesTheCubesAndLoadsMain()
	{
		Play.Start("Loading");
		Assert.Equal("Loading", Play.Scene);
		Assert.True(GameObject.Find("LoadCube0").GetComponent<UISprite>().alpha < 1f);
		Engine.Run(0.5f);
		Assert.Equal("main", Play.Scene);
	}

	[Fact]
	public void EndingShowsTheDialogueThenTheClearPanelThenTheTitle()
	{
		Play.Start("EndingAni", () => { PlayerPrefs.SetInt("game-stage", 26); PlayerPrefs.SetInt("game-total-play-time", 754); PlayerPrefs.SetInt("game-total-killed-enemy", 321); });
		Engine.Run(3f);
		Assert.True(Play.Active("DadDiag1"));
		Assert.False(Play.Active("GameClearPanel"));
		Engine.Run(60f);
		Assert.Equal("12:34", Play.Text("GameClearPanel/PlayTime"));
		Assert.Equal("321", Play.Text("GameClearPanel/KilledEnemies"));
		Play.Tap("OKButton");
		Engine.Step();
		Assert.Equal("opening", Play.Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("game-stage") + PlayerPrefs.GetInt("game-total-play-time") + PlayerPrefs.GetInt("game-total-killed-enemy"));
	}
}

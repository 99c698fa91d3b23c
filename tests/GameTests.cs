using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void TheSelectedLevelIsBuiltAndItsWalkersSpawnAfterInit()
    {
        Play(2);
        Do("wait 0.5");
        Assert.NotNull(Named("Level2(Clone)"));
        Assert.StartsWith("GameMusic", SFXManager.Instance.MusicAudioSource.clip.name);
        Assert.True(SFXManager.Instance.MusicAudioSource.isPlaying);
        Assert.Empty(All<MinionWorker>());
        Do("wait 2.5");
        var spawned = (List<MinionBase>)Field(Object.FindObjectOfType<MinionsSpawner>(), "SpawnedMinions");
        Assert.Equal(4, All<MinionWorker>().Count());
        Assert.Same(spawned.Last().transform, Field(Object.FindObjectOfType<CameraController>(), "FollowTarget"));
    }

    [Fact]
    public void ABetterRatingIsKeptAndAWalkerLostInTheKillZoneRatesBad()
    {
        Play(2);
        Do("wait 1", "drag Block 5 -0.5", "wait 17");
        Assert.Equal("Excellent!!", Rating);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3, AccountManager.Instance.GetSelectedLevel().StarsAmmount);
        Do("click FinishRestart", "wait 12");
        Assert.Equal("Bad!!", Rating);
        Assert.Equal(3, AccountManager.Instance.GetSelectedLevel().StarsAmmount);
    }

    [Fact]
    public void FinishWindowRestartsGoesOnToTheNextLevelAndReturnsToTheMenu()
    {
        Play(1);
        var game = GameManager.Instance;
        Do("wait 15", "click FinishRestart", "wait 0.1");
        Assert.NotSame(game, GameManager.Instance);
        Assert.NotNull(Named("Level1(Clone)"));
        Do("wait 15", "click FinishNext", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Named("Level2(Clone)"));
        Do("wait 12", "click FinishNext", "wait 0.1");
        Assert.NotNull(Named("Level2(Clone)"));
        Do("wait 12", "click FinishMenu");
        Assert.Equal("MenuScene", Scene);
        Assert.Null(typeof(GameRaycaster).GetField("CastCollider", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
    }

    [Fact]
    public void PauseAndInfoWindowsStopTimeUntilTheyClose()
    {
        Play(1);
        Do("click SettingsOpen");
        Assert.Equal(0, Time.timeScale);
        Do("click SettingsOpen");
        Assert.Equal(1, Time.timeScale);
        Do("click SettingsOpen", "click SettingsClose");
        Assert.Equal(1, Time.timeScale);
        Do("click GameInfoOpen");
        Assert.Equal(0, Time.timeScale);
        Do("click GameInfoClose");
        Assert.Equal(1, Time.timeScale);
        var game = GameManager.Instance;
        Do("click SettingsOpen", "click SettingsRestart");
        Assert.NotSame(game, GameManager.Instance);
        Assert.Equal(1, Time.timeScale);
        Do("click SettingsOpen", "click SettingsMenu");
        Assert.Equal("MenuScene", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CloudsComeFromThePoolDriftRightAndHideAfterTheirTime()
    {
        Play(1);
        Do("wait 2.6");
        var cloud = Object.FindObjectOfType<GameCloudItem>();
        Assert.Equal("Pool_Items_Parent", cloud.transform.root.name);
        var x = cloud.transform.position.x;
        var seconds = 0f;
        for (; cloud.gameObject.activeSelf && seconds < 15; seconds += Engine.Step)
        {
            Assert.True(cloud.transform.position.x >= x);
            x = cloud.transform.position.x;
            Engine.Frame();
        }
        Assert.InRange(seconds, 8.5f, 10.1f);
        Assert.InRange(x, 4.9f, 10.1f);
    }
}

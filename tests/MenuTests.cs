using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PreloadSceneHandsOnToTheMenuWithItsMusic()
    {
        Assert.Equal("MenuScene", Scene);
        Assert.Equal("MenuMusic", SFXManager.Instance.MusicAudioSource.clip.name);
        Assert.True(SFXManager.Instance.MusicAudioSource.isPlaying);
    }

    [Fact]
    public void MainMenuOpensItsWindowsAndQuits()
    {
        Do("click ButtonStartGame");
        Assert.True(Named("LevelsContent").activeSelf);
        Do("click ButtonShowInfoWindow");
        Assert.True(Named("InfoContent").activeSelf);
        Do("click InfoClose");
        Assert.False(Named("InfoContent").activeSelf);
        Do("click ButtonExitFromApp");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void LevelsWindowListsLevelsDataAndSelectsALevel()
    {
        Do("click ButtonStartGame");
        var items = All<UILevelItem>().ToList();
        Assert.Equal(new[] { "1", "2" }, items.Select(i => i.GetComponentsInChildren<Text>()[0].text));
        Assert.All(items.SelectMany(i => i.GetComponentsInChildren<Image>()), star => Assert.Equal("StarEmpty", star.sprite.name));
        Do("click 2");
        Assert.Equal(2, AccountManager.Instance.SelectedLevelId);
        Assert.Equal("GameScene", Scene);
    }

    [Fact]
    public void QuittingSavesTheStarsThatTheNextStartLists()
    {
        Play(1);
        Do("wait 15", "quit");
        Assert.Contains("\"StarsAmmount\":3", File.ReadAllText(Path.Combine(DataPath, "levels.sav")));
        Program.Start(DataPath);
        Do("click ButtonStartGame");
        var stars = All<UILevelItem>().Select(i => i.GetComponentsInChildren<Image>().Select(s => s.sprite.name).Distinct().Single());
        Assert.Equal(new[] { "StarFull", "StarEmpty" }, stars);
    }

    [Fact]
    public void SoundSettingsMuteRaiseTheirEventsAndAreReadBackOnTheNextStart()
    {
        bool? music = null, sounds = null;
        SFXManager.SFXenabledHandler onMusic = value => music = value, onSounds = value => sounds = value;
        SFXManager.IsMusicEnabledChange += onMusic;
        SFXManager.IsSoundEnabledChange += onSounds;
        SFXManager.Instance.ChangeMusicState();
        SFXManager.Instance.ChangeSoundState();
        SFXManager.IsMusicEnabledChange -= onMusic;
        SFXManager.IsSoundEnabledChange -= onSounds;
        Assert.True(music);
        Assert.True(sounds);
        Assert.False(SFXManager.Instance.MusicAudioSource.isPlaying);
        Do("key Escape");
        Assert.True(Engine.HasQuit);
        Program.Start(DataPath);
        Assert.True(SFXManager.Instance.MusicAudioSource.mute);
        Assert.True(SFXManager.Instance.SoundsAudioSource.mute);
    }
}

using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MinionTests : GameTest
{
    [Fact]
    public void ABarItemPlacesItsPooledItemAtTheDropPointUntilItsCountIsUsed()
    {
        Play(1);
        Do("drag Block 0 3");
        var block = All<BoxCollider2D>().Single(c => c.name == "Block").gameObject;
        Assert.Equal(new Vector3(0, 3), block.transform.position);
        Assert.Equal("0", Named("BlockCount").GetComponent<Text>().text);
        Do("drag Block 1 3");
        Assert.Single(All<BoxCollider2D>(), c => c.name == "Block");
    }

    [Fact]
    public void TapsMakeAWalkerJumpOnceAndRemoveHelpers()
    {
        Play(1);
        Do("wait 8.3");
        var worker = All<MinionWorker>().First(w => System.Math.Abs(w.transform.position.x - 3) < 0.5f);
        var walker = worker.GetComponent<Rigidbody2D>();
        Tap(walker);
        Assert.Equal(5, walker.velocity.y, 1);
        Tap(walker);
        Assert.InRange(walker.velocity.y, 4, 5);
        Do("wait 1.2");
        Assert.Equal(0.5f, walker.transform.position.y, 3);
        Tap(walker);
        worker.Deactivate();
        worker.gameObject.SetActive(true);
        Do("wait 1.2");
        Tap(walker);
        Assert.Equal(5, walker.velocity.y, 1);
        Do("drag BigBen -3 1", "drag Bubka -1 1", "wait 0.5");
        Tap(Object.FindObjectOfType<MinionBigBen>());
        Tap(Object.FindObjectOfType<MinionBubka>());
        Assert.Empty(All<MinionBigBen>());
        Assert.Empty(All<MinionBubka>());
    }

    [Fact]
    public void ABubkaLowersTheInteractiveObjectByItsHeight()
    {
        Play(1);
        var step = Object.FindObjectOfType<MinionsInteractiveObject>();
        Do("drag Bubka 3 2", "wait 1");
        Assert.Equal(-0.5f, step.transform.position.y, 3);
    }

    [Fact]
    public void ThePoolReusesAFreeItemGrowsForAListedNameAndKnowsNoOther()
    {
        Play(1);
        var pool = PoolManager.Instance;
        var first = pool.GetFreePoolItem("Block");
        Assert.False(first.gameObject.activeSelf);
        first.gameObject.SetActive(true);
        var grown = pool.GetFreePoolItem<BoxCollider2D>("Block");
        Assert.NotSame(first.gameObject, grown.gameObject);
        first.gameObject.SetActive(false);
        Assert.Same(first.gameObject, pool.GetFreePoolItem<BoxCollider2D>("Block").gameObject);
        grown.gameObject.SetActive(false);
        Assert.Same(first, pool.GetFreePoolItem("Block"));
        first.gameObject.SetActive(true);
        Assert.Same(grown.gameObject, pool.GetFreePoolItem("Block").gameObject);
        Assert.Null(pool.GetFreePoolItem("Nothing"));
        Assert.Null(pool.GetFreePoolItem<Transform>("Nothing"));
    }

    [Fact]
    public void TheMoveSoundPlaysAtMostOnceInAFifthOfASecond()
    {
        Play(1);
        var walker = All<MinionWorker>(false).First();
        var played = SFXManager.Instance.SoundsAudioSource.PlayedOneShots;
        walker.PlayMoveSound();
        walker.PlayMoveSound();
        Do("wait 0.1");
        walker.PlayMoveSound();
        Assert.Equal(new[] { "Step" }, played.Select(c => c.name));
        Do("wait 0.15");
        walker.PlayMoveSound();
        Assert.Equal(2, played.Count);
    }

    [Fact]
    public void ClipsAreFoundByNameAndPlayedThroughTheirOwnSource()
    {
        var first = new AudioClipItem { name = "Hit", clip = new AudioClip { name = "hit1" } };
        var types = new AudioClipTypeItem();
        types.AllClips.AddRange(new[] { new AudioClipItem { name = "Miss" }, first, new AudioClipItem { name = "Hit" } });
        Assert.Same(first, types.GetClipOfName("Hit"));
        Assert.Null(types.GetClipOfName("None"));
        first.CreateAudioSource();
        first.PlaySound(0.5f);
        var source = (AudioSource)Field(first, "audioSource");
        Assert.Equal("Hit", source.name);
        Assert.Equal(new[] { first.clip }, source.PlayedOneShots);
    }
}

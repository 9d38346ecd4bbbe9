/*
 * Unit checks of the helper classes, run in the test process against the engine types. They cover
 * LevelData parsing, DictionaryEx order, CacheObjects use counts and pools, CurvyRange,
 * AudioManager and SoundManager instances, the prefab pool and the timers.
 */
using UnityEngine;
using Xunit;

public class HelperTests
{
    [Fact]
    public void LevelDataDigitFormatDropsTrailingText()
    {
        // Digits split the answers, so "天下人1平天下2尾巴" gives two answers and drops the trailing text.
        // The spaces and the text after the last digit in the bonus string likewise leave just
        // "天下".
        var data = new LevelData("1", "天下人平", "天下人1平天下2尾巴", "天 下1平天");
        Assert.Equal(new[] { "天下人", "平天下" }, data.answers);
        Assert.Equal(new[] { "天下" }, data.bonuswords);
    }

    [Fact]
    public void DictionaryExKeepsInsertionOrder()
    {
        // Removing "b" and setting it again moves it to the end: b, a → a → a, c → a, c, b.
        var d = new DictionaryEx<string, int>();
        d["b"] = 1;
        d["a"] = 2;
        d.Remove("b");
        d["c"] = 3;
        d["b"] = 4;
        Assert.Equal(new[] { "a", "c", "b" }, d.mList);
    }

    [Fact]
    public void CacheObjectsReleasesAResourceAtZeroUses()
    {
        var resource = new GameObject("Res");
        CacheObjects.PushCache("res", resource);
        var copy = (GameObject)CacheObjects.Instantiate(resource);
        var other = (GameObject)CacheObjects.Instantiate(resource);
        CacheObjects.DestoryObject(copy);
        Assert.Equal(2, CacheObjects.GetObjectCacheInfo("res").UseTimes);
        CacheObjects.DestoryObject(other);
        CacheObjects.PopCache(resource);
        Assert.Null(CacheObjects.GetObjectCacheInfo("res"));
    }

    [Fact]
    public void CacheObjectsNamedPoolPlacesTheObject()
    {
        // Init is called before any pool is used, here and in the pool test.
        PoolManagerUtils.Init();
        var go = (GameObject)CacheObjects.InstantiateWithPool("placed", new GameObject("Placed"), new Vector3(1, 2, 3), Quaternion.identity);
        Assert.Equal(new Vector3(1, 2, 3), go.transform.position);
    }

    [Fact]
    public void AnAbsoluteCurvyRangeKeepsItsEnd()
    {
        Assert.Equal(5f, FluffyUnderware.Curvy.CurvyRange.Absolute(2, 5).To);
    }

    [Fact]
    public void AudioManagerPlaysOnTheNewInstanceAfterTheOldIsDestroyed()
    {
        // A clip of no length has ended as soon as it starts, so its source is free again.
        var clips = new[] { AudioClip.Create("Click", 0) };
        var old = new GameObject("Audio").AddComponent<AudioManager>();
        old.AudioCp = clips;
        // PlaySound is static. After the first instance is destroyed, the second call has to reach
        // the new instance, which then holds an AudioSource.
        AudioManager.PlaySound(0);
        Object.DestroyImmediate(old.gameObject);
        var fresh = new GameObject("Audio").AddComponent<AudioManager>();
        fresh.AudioCp = clips;
        AudioManager.PlaySound(0);
        Assert.NotNull(fresh.GetComponent<AudioSource>());
    }

    [Fact]
    public void SoundManagerClampsItsVolumeAndTheMusicFollows()
    {
        new GameObject("Sound").AddComponent<SoundManager>();
        SoundManager.PlayBGM();
        // Values are clamped to 0..10: 15 reads back as 10 and -2 as 0.
        SoundManager.SoundValue = 15;
        Assert.Equal(10, SoundManager.SoundValue);
        SoundManager.SoundValue = -2;
        Assert.Equal(0, SoundManager.SoundValue);
        // A value of 5 leaves the playing music source at volume 0.4.
        SoundManager.SoundValue = 5;
        Assert.Equal(0.4f, SoundManager.Instance.GetComponent<AudioSource>().volume, 3);
    }

    [Fact]
    public void PoolHandsOutPushedInstancesAgainActive()
    {
        PoolManagerUtils.Init();
        var template = new GameObject("Cell");
        // The pool is built from the template under the name "cells", which PopPrefab and
        // PushPrefab use.
        PoolManagerUtils.CreatePrefabPool("cells", template, false, 20, 0);
        var first = PoolManagerUtils.PopPrefab("cells");
        Assert.True(first.activeSelf);
        PoolManagerUtils.PushPrefab("cells", first);
        Assert.False(first.activeSelf);
        Assert.Same(first, PoolManagerUtils.PopPrefab("cells"));
        Assert.True(first.activeSelf);
        // While the first instance is out, another pop gives a different object.
        Assert.NotSame(first, PoolManagerUtils.PopPrefab("cells"));
    }

    [Fact]
    public void TimersRepeatFireOnceAndAreReplacedByName()
    {
        int repeats = 0, once = 0, replaced = 0;
        // The first "once" timer is replaced by the second of the same name, so its callback never
        // runs.
        TimerManager.AddTimerRepeat("repeat", 1f, a => repeats++);
        TimerManager.AddDelayTimer("once", 0.5f, a => replaced++);
        // The extra argument 2 reaches the callback as a[0], so once ends at 2.
        TimerManager.AddDelayTimer("once", 0.5f, a => once += (int)a[0], 2);
        for (int i = 0; i < 185; i++) Engine.Frame();
        // The repeating timer is destroyed before one more frame, so it stops at 3 repeats.
        TimerManager.Destroy("repeat");
        Engine.Frame();
        Assert.Equal(3, repeats);
        Assert.Equal(2, once);
        Assert.Equal(0, replaced);
    }
}

/*
 * Checks three engine-side pieces against freshly loaded scenes. The first is achievements stored
 * as bits of integers in PlayerPrefs. The second is a SimpleSpriteLoader that steps through frames
 * on the shared sprite manager and drops its sprite once destroyed. The third is the boss message
 * that tears down a battle. Each test starts with Game.Load, which wipes PlayerPrefs and the
 * static player state, so the tests rely on running one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// achievements on PlayerPrefs, sprites of SimpleSpriteLoader, the boss message
public class EngineTests
{
	[Fact]
	public void AchievementsKeepTheirBitsInPlayerPrefs()
	{
		Game.Load("menu");
		Engine.Frame(Scenes.STEP);
		Assert.True(Achievements.postAchievement(Achievements.Ach_SHARK));
		// A second post of the same achievement returns false, so the stored mask still holds only
		// one bit.
		Assert.False(Achievements.postAchievement(Achievements.Ach_SHARK));
		// Ach_SHARK is bit 3 of the first key.
		Assert.Equal(1 << 3, PlayerPrefs.GetInt("achievements0"));
		Assert.NotNull(GameObject.Find("AchievementGet"));
		Assert.True(Achievements.getAchievementStatus(Achievements.Ach_SHARK) && Achievements.hasNew());
		Assert.Equal(1, Achievements.getTakenAchievements());
		Assert.Equal("1/35", Achievements.getTotalStatusString());
		Achievements.postAchievement(Achievements.Ach_BIRDS2);
		// Ach_BIRDS2 is bit 10 of a second key, so the bits are spread over more than one
		// PlayerPrefs integer.
		Assert.Equal(1 << 10, PlayerPrefs.GetInt("achievements1"));
		// With only SHARK and BIRDS2 taken, the first uncleared index is expected to be 0.
		Assert.Equal(0, Achievements.getFirstUnclearedAchievement());
		Achievements.clearAllNewStatuses();
		Assert.False(Achievements.hasNew());
		Achievements.clearAllAchievements();
		Assert.Equal(0, Achievements.getTakenAchievements());
	}

	[Fact]
	public void SimpleSpriteLoaderAnimatesItsSpriteAndRemovesIt()
	{
		Game.Load("menu");
		GameObject go = Scenes.Obj("Animated", 0, 0);
		SimpleSpriteLoader loader = go.AddComponent<SimpleSpriteLoader>();
		// The UV checks below divide by 2048, so x 128 is 128/2048; four frames at four frames per
		// second make each frame last 0.25 s.
		loader._frameLowerLeftCorner = new Vector2(128, 512);
		loader._frameSize = new Vector2(64, 64);
		loader._animationLength = 4;
		loader._animationFrameRate = 4;
		loader._animationMapRowLength = 4;
		Engine.Frame(0);
		SpriteManager manager = loader._sprite.manager;
		Assert.Same(manager, Game.Manager);
		Assert.Equal(128f / 2048, loader._sprite.lowerLeftUV.x);
		// After 0.26 s the loader is past the first quarter second and shows frame 1: x = 128 + 64
		// = 192, over 2048.
		Engine.Frame(0.26f);
		Assert.Equal(192f / 2048, loader._sprite.lowerLeftUV.x);
		// After 1.01 s in total, four frame lengths have passed, so the index wraps to frame 0 and
		// x is back at 128.
		Engine.Frame(0.75f);
		Assert.Equal(128f / 2048, loader._sprite.lowerLeftUV.x);
		Object.Destroy(go);
		// One more frame runs so the destroy is carried out before the manager's sprite list is
		// checked.
		Engine.Frame(0);
		Assert.DoesNotContain(loader._sprite, manager.sprites);
	}

	[Fact]
	public void TheBossMessageEndsABattle()
	{
		Game.Load("game");
		Spawner spawner = Game.Find<Spawner>();
		// Two sharks are made from the first boss prefab and one is destroyed before the message,
		// so the teardown must cope with a boss that is already gone.
		Transform shark = (Transform)Object.Instantiate(spawner._bosses[0], new Vector3(10, 0, 0), Quaternion.identity);
		Transform gone = (Transform)Object.Instantiate(spawner._bosses[0], new Vector3(10, 0, 0), Quaternion.identity);
		BossCreator creator = ((Transform)Object.Instantiate(spawner._bosses[1], Vector3.zero, Quaternion.identity)).GetComponent<BossCreator>();
		// Filling the boss counter first means its drop to zero shows that the message reached it.
		spawner._bossCounter.setScale(1);
		Engine.Frame(Scenes.STEP);
		Object.Destroy(gone.gameObject);
		Engine.Frame(Scenes.STEP);
		// The count is sampled here so that the later assert covers only exceptions raised while
		// the message is handled.
		int exceptions = Engine.exceptions;
		new MessageBoss(false);
		Engine.Frame(Scenes.STEP);
		Assert.Null(shark.GetComponent<Hazardous>());
		// A destroyed Unity object converts to false, so this checks that the creator was
		// destroyed.
		Assert.False(creator);
		Assert.Equal(0, spawner._bossCounter.transform.localScale.x);
		Assert.Equal(exceptions, Engine.exceptions);
		// With its hazard removed, the surviving shark is expected to sink, seen as a lower y one
		// step later.
		float y = shark.position.y;
		Engine.Frame(Scenes.STEP);
		Assert.True(shark.position.y < y);
	}
}

/*
 * Keeps a fixed table of 35 achievements and records which ones are earned as bit flags in
 * PlayerPrefs, 20 ids per integer key. Awake builds the table once into a static array and
 * registers the live component as _instance. Every static query and post method indexes that
 * array, so Awake must run before any of them. postAchievement sets a bit, marks the entry as new
 * and plays the get effect through _instance. The counting methods derive their totals by reading
 * the bits back one id at a time.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Achievements : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Each id is both an index into _achievements and a bit position in storage, so ids must stay
	/// unique and below the array size of 35; Ach_SURF1 defaults to 0.
	/// </summary>
	public static int Ach_SURF1;
	public static int Ach_SURF2 = 1;
	public static int Ach_TURBODISTANCE1 = 2;
	public static int Ach_SHARK = 3;
	public static int Ach_BLOWFISH = 4;
	public static int Ach_TRAVEL1 = 5;
	public static int Ach_HEAD100 = 6;
	public static int Ach_BARRELSINAROW1 = 7;
	public static int Ach_HOMINGHERMITS = 8;
	public static int Ach_SURF3 = 9;
	public static int Ach_NOCLOSESHAVE = 10;
	public static int Ach_OCTOHELI = 11;
	public static int Ach_STARFISH = 12;
	public static int Ach_HEAD200 = 13;
	public static int Ach_CLOSESHAVETOTURBO = 14;
	public static int Ach_TRAVEL2 = 15;
	public static int Ach_LONGSTANDARDNOTURBO = 16;
	public static int Ach_MINIMAL = 17;
	public static int Ach_TURBODISTANCE2 = 18;
	public static int Ach_SURF4 = 19;
	public static int Ach_BARRELSINAROW2 = 20;
	public static int Ach_QUICKDRAW_SHARK = 21;
	public static int Ach_QUICKDRAW_BLOW = 22;
	public static int Ach_QUICKDRAW_HOMING = 23;
	public static int Ach_QUICKDRAW_OCTO = 24;
	public static int Ach_QUICKDRAW_STAR = 25;
	public static int Ach_SURF5 = 26;
	public static int Ach_BIRDS1 = 27;
	public static int Ach_ALLBOSSESONERUN = 28;
	public static int Ach_TRAVEL3 = 29;
	public static int Ach_BIRDS2 = 30;
	public static int Ach_SHORT10WAVESNOTURBO = 31;
	public static int Ach_TURBOIN10WAVES = 32;
	public static int Ach_LONG10WAVES = 33;
	public static int Ach_LONG10WAVESNOTURBO = 34;
	/// <summary>
	/// Static, so the first Awake builds it and every instance shares it; entries are filled by id,
	/// not in declaration order.
	/// </summary>
	static Achievement[] _achievements;
	private static int _store;
	/// <summary>
	/// Each stored integer holds the flags of 20 ids: ids 0-19 go in batch 0 and ids 20-34 in batch
	/// 1.
	/// </summary>
	private static int _maxAchievementsPerBatch = 20;
	/// <summary>
	/// Prefix of the PlayerPrefs keys; appending the batch number gives achievements0 and
	/// achievements1.
	/// </summary>
	private static string _achievementsKey = "achievements";
	/// <summary>
	/// The most recently awakened component; postAchievement uses it to play the effect and skips
	/// the effect when it is null or destroyed.
	/// </summary>
	private static Achievements _instance;
	public AchievementGet _achievementGetEffect;
	public static int getNumberOfAchievements()
	{
		return _achievements.Length;
	}
	
	public virtual void Awake ()
	{
		// The null check stops a second Awake from rebuilding the table, which would reset every
		// _isNew flag.
		if(_achievements ==  null)
		{
			// Size 35 is the highest id, 34, plus one; every slot from 0 to 34 is assigned below,
			// so the loops over getNumberOfAchievements never meet a null entry.
			_achievements = new Achievement[35];
			_achievements[Ach_QUICKDRAW_SHARK] = new Achievement("Quickdraw S", "Defeat Spring Shark in 80 meters", "quickdraw_shark");
			_achievements[Ach_QUICKDRAW_BLOW] = new Achievement("Quickdraw B", "Defeat The Blowfish Bros in 80 meters", "quickdraw_blowfish");
			_achievements[Ach_QUICKDRAW_HOMING] = new Achievement("Quickdraw H", "Defeat The Homing Hermits in 80 meters", "quickdraw_homing");
			_achievements[Ach_QUICKDRAW_OCTO] = new Achievement("Quickdraw O", "Defeat Octoheli in 80 meters", "quickdraw_octo");
			_achievements[Ach_QUICKDRAW_STAR] = new Achievement("Quickdraw F", "Defeat The Falling Starfish in 80 meters", "quickdraw_star");
			_achievements[Ach_SHARK] = new Achievement("Fin-ish him", "Defeat Spring Shark", "shark");
			_achievements[Ach_BLOWFISH] = new Achievement("Make like Jonathan", "Defeat The Blowfish Bros", "blowfish");
			_achievements[Ach_HOMINGHERMITS] = new Achievement("Home alone", "Defeat The Homing Hermits", "hominghermits");
			_achievements[Ach_OCTOHELI] = new Achievement("Spin span spun", "Defeat Octoheli", "octoheli");
			_achievements[Ach_STARFISH] = new Achievement("Starstruck", "Defeat The Falling Starfish", "starfish");
			_achievements[Ach_HEAD100] = new Achievement("Headache", "Bump your head 100 times in one run", "head100");
			_achievements[Ach_HEAD200] = new Achievement("Concussion", "Bump your head 200 times in one run", "head200");
			_achievements[Ach_ALLBOSSESONERUN] = new Achievement("Sushi time", "Defeat all bosses in one standard run", "allbossesonerun");
			_achievements[Ach_BARRELSINAROW1] = new Achievement("Do a barrel roll", "Collect 20 barrels in a row", "barrelsinarow1");
			_achievements[Ach_BARRELSINAROW2] = new Achievement("Environmentalist", "Collect 30 barrels in a row", "barrelsinarow2");
			_achievements[Ach_LONG10WAVES] = new Achievement("Economist", "Surf 300 meters in 10 waves", "long10waves");
			_achievements[Ach_LONG10WAVESNOTURBO] = new Achievement("Sinus wave", "Surf 180 meters in 10 waves without using turbo", "long10wavesnoturbo");
			_achievements[Ach_LONGSTANDARDNOTURBO] = new Achievement("Keepin\' it cool", "Surf 1000 meters without using turbo", "longstandardnoturbo");
			_achievements[Ach_CLOSESHAVETOTURBO] = new Achievement("Daredevil", "Fill up the whole gauge with only close shaves", "closeshavetoturbo");
			_achievements[Ach_MINIMAL] = new Achievement("Beach boy", "Surf the minimal distance", "minimal");
			_achievements[Ach_TURBOIN10WAVES] = new Achievement("Firestarter", "Start a turbo in 10 waves", "turboin10waves");
			_achievements[Ach_TRAVEL1] = new Achievement("He\'s leaving home", "Travel a total of 2 km", "travel1");
			_achievements[Ach_TRAVEL2] = new Achievement("Going the distance", "Travel a total of 5 km", "travel2");
			_achievements[Ach_TRAVEL3] = new Achievement("Globetrotter", "Travel a total of 10 km", "travel3");
			_achievements[Ach_SURF1] = new Achievement("Baby steps", "Surf 250 meters", "surf1");
			_achievements[Ach_SURF2] = new Achievement("Gnarly", "Surf 500 meters", "surf2");
			_achievements[Ach_SURF3] = new Achievement("Mondo", "Surf 1000 meters", "surf3");
			_achievements[Ach_SURF4] = new Achievement("Kowabunga", "Surf 2000 meters", "surf4");
			_achievements[Ach_SURF5] = new Achievement("Surfin\' safari", "Surf 3000 meters", "surf5");
			_achievements[Ach_TURBODISTANCE1] = new Achievement("Sonic speed", "Turbo for 150 meters", "turbodistance1");
			_achievements[Ach_TURBODISTANCE2] = new Achievement("Light speed", "Turbo for 250 meters", "turbodistance2");
			_achievements[Ach_NOCLOSESHAVE] = new Achievement("Safety first", "Surf 1000 meters without getting any close shaves", "nocloseshave");
			_achievements[Ach_BIRDS1] = new Achievement("Bird is the word", "Defeat 1000 birds", "birds1");
			_achievements[Ach_BIRDS2] = new Achievement("Bird massacre", "Defeat 5000 birds", "birds2");
			_achievements[Ach_SHORT10WAVESNOTURBO] = new Achievement("Roughin\' it", "Surf 100 meters in 10 waves without using turbo", "short10wavesnoturbo");
		}
		_instance = this;
	}
	
	/// <summary>
	/// Returns the lowest id not yet earned, or -1 once every id is earned.
	/// </summary>
	public static int getFirstUnclearedAchievement()
	{
		int count;
		int i;
		count = Achievements.getNumberOfAchievements();
		i = 0;
		while(i<count)
		{
			if(!Achievements.getAchievementStatus(i))
			{
				return i;
			}
			i = i + 1;
		}
		return -1;
	}
	
	public static Achievement getAchievement(int id)
	{
		return _achievements[id];
	}
	
	/// <summary>
	/// Counts earned ids with one PlayerPrefs read per id.
	/// </summary>
	public static int getTakenAchievements()
	{
		int taken;
		int count;
		int i;
		taken = 0;
		count = Achievements.getNumberOfAchievements();
		i = 0;
		while(i<count)
		{
			if(Achievements.getAchievementStatus(i))
			{
				taken = taken + 1;
			}
			i = i + 1;
		}
		return taken;
	}
	
	public static string getTotalStatusString()
	{
		// Produces text such as 12/35.
		return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Achievements.getTakenAchievements().ToString(), "/"), Achievements.getNumberOfAchievements().ToString());
	}
	
	public static bool getAchievementStatus(int id)
	{
		int batch;
		string key;
		int index;
		int bits;
		int res;
		
		// Integer division: id 27 gives batch 1, so the key is achievements1 and the index is 27 -
		// 20 = 7.
		batch = Mathf.FloorToInt(id/Achievements._maxAchievementsPerBatch);
		key = Boo.Lang.Runtime.RuntimeServices.op_Addition(Achievements._achievementsKey, batch.ToString());
		index = id - batch * Achievements._maxAchievementsPerBatch;
		// GetInt returns 0 for a key never written, so every id starts out not earned.
		bits = UnityEngine.PlayerPrefs.GetInt(key);
		// Modulo by 2^(index+1) keeps only bits 0 to index, and the result reaches 2^index only if
		// bit index is set. For bits 150 (binary 10010110) and index 7, res is 150, which is at
		// least 128, so the id counts as earned.
		res = bits % (1 << (index + 1));
		return res >= 1 << index;
	}
	
	/// <summary>
	/// Returns true only the first time an id is earned; repeat calls return false and change
	/// nothing.
	/// </summary>
	public static bool postAchievement(int id)
	{
		int batch;
		string key;
		int index;
		int bits;
		int res;
		
		batch = Mathf.FloorToInt(id/Achievements._maxAchievementsPerBatch);
		key = Boo.Lang.Runtime.RuntimeServices.op_Addition(Achievements._achievementsKey, batch.ToString());
		index = id - batch * Achievements._maxAchievementsPerBatch;
		bits = UnityEngine.PlayerPrefs.GetInt(key);
		res = bits % (1 << (index + 1));
		if(res >= 1 << index)
		{
			return false;
		}
		// Adding 2^index sets the bit only because the check above proved it clear; adding it to a
		// bit already set would carry into the next id.
		bits = bits + (1 << index);
		UnityEngine.PlayerPrefs.SetInt(key, bits);
		// _isNew is held only in memory, so the highlight is lost on restart while the earned bit
		// persists.
		Achievements._achievements[id]._isNew = true;
		if(Achievements._instance)
		{
			Achievements._instance.achievementGetEffect();
		}
		return true;
	}
	
	/// <summary>
	/// Walks every id and passes only the earned ones to postToExternal.
	/// </summary>
	public static void rePostAllAchievements()
	{
		int count;
		int i;
		count = Achievements.getNumberOfAchievements();
		i = 0;
		while(i<count)
		{
			if(Achievements.getAchievementStatus(i))
			{
				Achievements.postToExternal(i);
			}
			i = i + 1;
		}
	}
	
	private static void postToExternal(int id)
	{
	}
	
	/// <summary>
	/// The menu calls this when it closes, so the flashing highlight covers only achievements
	/// earned since the last visit.
	/// </summary>
	public static void clearAllNewStatuses()
	{
		int count;
		int i;
		count = Achievements.getNumberOfAchievements();
		i = 0;
		while(i<count)
		{
			Achievements._achievements[i]._isNew = false;
			i = i + 1;
		}
	}
	
	/// <summary>
	/// Stops at the first entry still flagged new.
	/// </summary>
	public static bool hasNew()
	{
		int count;
		int i;
		count = Achievements.getNumberOfAchievements();
		i = 0;
		while(i<count)
		{
			if(Achievements._achievements[i]._isNew)
			{
				return true;
			}
			i = i + 1;
		}
		return false;
	}
	
	public static void clearAllAchievements()
	{
		int batches;
		int i;
		// 35 / 20 = 1, plus 1 gives 2 keys, covering ids up to 39; each key is set to zero, while
		// the _isNew flags stay as they are.
		batches = Mathf.FloorToInt(Achievements.getNumberOfAchievements()/Achievements._maxAchievementsPerBatch) + 1;
		i = 0;
		while(i<batches)
		{
			string key;
			key = Boo.Lang.Runtime.RuntimeServices.op_Addition(Achievements._achievementsKey, i.ToString());
			UnityEngine.PlayerPrefs.SetInt(key, 0);
			i = i + 1;
		}
	}
	
	/// <summary>
	/// With no effect assigned, earning an achievement shows nothing.
	/// </summary>
	public virtual void achievementGetEffect ()
	{
		if(_achievementGetEffect)
		{
			_achievementGetEffect.show();
		}
	}
}

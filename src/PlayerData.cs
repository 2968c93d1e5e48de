/*
 * Holds one player's progress in memory: the currencies zeni and diamond, unlocked character
 * names, ad-watch counters, stat boosts, daily-task and purchase maps, difficulty and several
 * timestamps. Each member only reads or writes a single field, with no checks. Many fields have
 * two or more accessors (a property plus Get/Set or Read/Write methods), so a change made through
 * one is seen through all of them. InitData and the three reset methods share one body that
 * rebuilds the character list and sets a subset of fields. The other fields keep their values, and
 * the two dictionaries are never created here.
 */
using System.Collections.Generic;
using System;

public class PlayerData
{
	/// <summary>
	/// No reset touches codeVersion_, so a version number stored here survives every reset method.
	/// </summary>
	private int codeVersion_;
	/// <summary>
	/// Null until InitData, a reset method or a list setter runs; before that, every count and add
	/// method throws NullReferenceException.
	/// </summary>
	private List<string> unlockCharacter_;
	private bool isUnlockAds_;
	private int zeni_;
	private int diamond_;

	private bool buffgold_;

	private int dayLogin_;

	/// <summary>
	/// Public, so other code can change it directly without going through the playedDay property or
	/// the methods that share this field.
	/// </summary>
	public int playedDay_;

	private int ratingCounter_;

	private int rewardVideoView_;

	private bool doubleDailyTaskReward_;

	private bool refreshDailyTaskReward_;

	private int dailyDiamondRemain_;
	private int friezaAdsWatched_;

	private int futureAdsWatched_;

	private int frieza3AdsWatched_;

	private int blueVegetaAdsWatched_;

	/// <summary>
	/// Kept apart from the per-character ad counters above; nothing in this class adds them
	/// together, so callers must update it alongside them.
	/// </summary>
	private int totalAdsWatched_;

	private int boostPower_;

	private int boostHp_;

	private int boostKi_;

	/// <summary>
	/// Starts null, like iapPurchased_, and is only ever replaced through its setters, never
	/// allocated here, so a dictionary must be assigned before entries are read.
	/// </summary>
	private Dictionary<int, DailyTaskData> dailyTask_;

	private Dictionary<string, int> iapPurchased_;

	private GameDifficult gameDifficult_;

	private int lastHeroChoose_;

	/// <summary>
	/// DateTime fields stay at DateTime.MinValue until set; InitData gives values only to
	/// lastFreeCasino_ and starterPackTime_, so lastLogin_ remains MinValue until written.
	/// </summary>
	private DateTime lastLogin_;

	private DateTime lastFreeCasino_;

	private DateTime starterPackTime_;


	public int GetBoostKi()
	{
		return this.boostKi_;
	}
	public int GetTotalAdsWatched()
	{
		return this.totalAdsWatched_;
	}
	public bool isUnlockAds
	{
		get
		{
			return this.isUnlockAds_;
		}
		set
		{
			this.isUnlockAds_ = value;
		}
	}
	public int GetCodeVersion()
	{
		return this.codeVersion_;
	}
	/// <summary>
	/// No lower bound is enforced here or in SetZeni/WriteZeni, so a caller subtracting a cost must
	/// check the balance itself; 10 minus 30 simply stores -20.
	/// </summary>
	public int zeni
	{
		get
		{
			return this.zeni_;
		}
		set
		{
			this.zeni_ = value;
		}
	}
	public void SetDoubleDailyTaskReward(bool value)
	{
		this.doubleDailyTaskReward_ = value;
	}
	public void SetRewardVideoView(int value)
	{
		this.rewardVideoView_ = value;
	}
	public bool buffgold
	{
		get
		{
			return this.buffgold_;
		}
		set
		{
			this.buffgold_ = value;
		}
	}

	/// <summary>
	/// Reads the list's Count, so it needs the list to have been created first;
	/// GetUnlockedCharacterCount and CountUnlockedCharacter return the same number.
	/// </summary>
	public int GetNumUnlockedCharacter()
	{
		return this.unlockCharacter_.Count;
	}
	public void SetUnlockAds(bool value)
	{
		this.isUnlockAds_ = value;
	}
	public int playedDay
	{
		get
		{
			return this.playedDay_;
		}
		set
		{
			this.playedDay_ = value;
		}
	}
	public int ratingCounter
	{
		get
		{
			return this.ratingCounter_;
		}
		set
		{
			this.ratingCounter_ = value;
		}
	}
	public int rewardVideoView
	{
		get
		{
			return this.rewardVideoView_;
		}
		set
		{
			this.rewardVideoView_ = value;
		}
	}
	public bool doubleDailyTaskReward
	{
		get
		{
			return this.doubleDailyTaskReward_;
		}
		set
		{
			this.doubleDailyTaskReward_ = value;
		}
	}
	public bool refreshDailyTaskReward
	{
		get
		{
			return this.refreshDailyTaskReward_;
		}
		set
		{
			this.refreshDailyTaskReward_ = value;
		}
	}
	public int dailyDiamondRemain
	{
		get
		{
			return this.dailyDiamondRemain_;
		}
		set
		{
			this.dailyDiamondRemain_ = value;
		}
	}
	public int friezaAdsWatched
	{
		get
		{
			return this.friezaAdsWatched_;
		}
		set
		{
			this.friezaAdsWatched_ = value;
		}
	}
	public int futureAdsWatched
	{
		get
		{
			return this.futureAdsWatched_;
		}
		set
		{
			this.futureAdsWatched_ = value;
		}
	}
	public int GetFriezaAdsWatched()
	{
		return this.friezaAdsWatched_;
	}
	public int blueVegetaAdsWatched
	{
		get
		{
			return this.blueVegetaAdsWatched_;
		}
		set
		{
			this.blueVegetaAdsWatched_ = value;
		}
	}
	public int totalAdsWatched
	{
		get
		{
			return this.totalAdsWatched_;
		}
		set
		{
			this.totalAdsWatched_ = value;
		}
	}
	public int frieza3AdsWatched
	{
		get
		{
			return this.frieza3AdsWatched_;
		}
		set
		{
			this.frieza3AdsWatched_ = value;
		}
	}
	public int boostHp
	{
		get
		{
			return this.boostHp_;
		}
		set
		{
			this.boostHp_ = value;
		}
	}
	public int boostKi
	{
		get
		{
			return this.boostKi_;
		}
		set
		{
			this.boostKi_ = value;
		}
	}
	public Dictionary<int, DailyTaskData> dailyTask
	{
		get
		{
			return this.dailyTask_;
		}
		set
		{
			this.dailyTask_ = value;
		}
	}
	/// <summary>
	/// Only the reference is swapped; this class never adds, removes or changes entries in the
	/// stored dictionary.
	/// </summary>
	public Dictionary<string, int> iapPurchased
	{
		get
		{
			return this.iapPurchased_;
		}
		set
		{
			this.iapPurchased_ = value;
		}
	}
	public int dayLogin
	{
		get
		{
			return this.dayLogin_;
		}
		set
		{
			this.dayLogin_ = value;
		}
	}
	public GameDifficult gameDifficult
	{
		get
		{
			return this.gameDifficult_;
		}
		set
		{
			this.gameDifficult_ = value;
		}
	}
	public int lastHeroChoose
	{
		get
		{
			return this.lastHeroChoose_;
		}
		set
		{
			this.lastHeroChoose_ = value;
		}
	}
	public DateTime lastLogin
	{
		get
		{
			return this.lastLogin_;
		}
		set
		{
			this.lastLogin_ = value;
		}
	}
	public DateTime lastFreeCasino
	{
		get
		{
			return this.lastFreeCasino_;
		}
		set
		{
			this.lastFreeCasino_ = value;
		}
	}
	public DateTime starterPackTime
	{
		get
		{
			return this.starterPackTime_;
		}
		set
		{
			this.starterPackTime_ = value;
		}
	}
	/// <summary>
	/// Returns the stored list itself, not a copy, so adding to the result changes this player's
	/// unlocked set.
	/// </summary>
	public List<string> GetUnlockCharacter()
	{
		return this.unlockCharacter_;
	}
	/// <summary>
	/// Appends with no duplicate check: unlocking the same name twice stores it twice and raises
	/// the count by two.
	/// </summary>
	public void UnlockNewCharacter(string name)
	{
		this.unlockCharacter_.Add(name);
	}
	public void SetCodeVersion(int value)
	{
		this.codeVersion_ = value;
	}
	/// <summary>
	/// Sets dayLogin, zeni, diamond, rewardVideoView, lastHeroChoose and playedDay to 0 and
	/// replaces the character list. It leaves codeVersion, ratingCounter, the ad counters, boosts,
	/// the boolean flags, difficulty, lastLogin and both dictionaries as they were.
	/// </summary>
	public void InitData()
	{
		this.dayLogin_ = 0;
		this.zeni_ = 0;
		this.diamond_ = 0;
		this.rewardVideoView_ = 0;
		this.lastHeroChoose_ = 0;
		// A year before the current local time: called at noon, it stores noon of the same
		// calendar day one year earlier, so the time elapsed since it starts at about 365 days.
		this.lastFreeCasino_ = DateTime.Now.AddYears(-1);
		// Uses DateTime.Now, the local clock, so the stored value is the moment of the call.
		this.starterPackTime_ = DateTime.Now;
		this.playedDay_ = 0;
		// Allocates a new list, so a list reference a caller obtained earlier no longer reflects
		// this object.
		this.unlockCharacter_ = new List<string>();
	}
	public bool ReadUnlockAds()
	{
		return this.isUnlockAds_;
	}
	public int GetZeni()
	{
		return this.zeni_;
	}
	public int GetLastHeroChoose()
	{
		return this.lastHeroChoose_;
	}
	public int GetDiamond()
	{
		return this.diamond_;
	}
	public void SetDiamond(int value)
	{
		this.diamond_ = value;
	}
	public bool ReadBuffGold()
	{
		return this.buffgold_;
	}
	public void WriteBuffGold(bool value)
	{
		this.buffgold_ = value;
	}
	public int GetDayLogin()
	{
		return this.dayLogin_;
	}
	public void SetDayLogin(int value)
	{
		this.dayLogin_ = value;
	}
	public int ReadPlayedDay()
	{
		return this.playedDay_;
	}
	public void WritePlayedDay(int value)
	{
		this.playedDay_ = value;
	}
	public int GetRatingCounter()
	{
		return this.ratingCounter_;
	}
	/// <summary>
	/// Stores the caller's list by reference, so later changes to that list appear here; passing
	/// null makes the count and add methods throw.
	/// </summary>
	public void SetUnlockCharacterList(List<string> value)
	{
		this.unlockCharacter_ = value;
	}
	public int GetRewardVideoView()
	{
		return this.rewardVideoView_;
	}
	/// <summary>
	/// Shares diamond_ with GetDiamond and SetDiamond; no bound is enforced, so negative values are
	/// stored as given.
	/// </summary>
	public int diamond
	{
		get
		{
			return this.diamond_;
		}
		set
		{
			this.diamond_ = value;
		}
	}
	public bool GetDoubleDailyTaskReward()
	{
		return this.doubleDailyTaskReward_;
	}
	public void SetRatingCounter(int value)
	{
		this.ratingCounter_ = value;
	}
	public bool GetRefreshDailyTaskReward()
	{
		return this.refreshDailyTaskReward_;
	}
	public void SetRefreshDailyTaskReward(bool value)
	{
		this.refreshDailyTaskReward_ = value;
	}
	public int GetDailyDiamondRemain()
	{
		return this.dailyDiamondRemain_;
	}
	public void SetDailyDiamondRemain(int value)
	{
		this.dailyDiamondRemain_ = value;
	}
	public int ReadFriezaAdsWatched()
	{
		return this.friezaAdsWatched_;
	}
	public void SetFriezaAdsWatched(int value)
	{
		this.friezaAdsWatched_ = value;
	}
	public int GetFutureAdsWatched()
	{
		return this.futureAdsWatched_;
	}
	public void SetFutureAdsWatched(int value)
	{
		this.futureAdsWatched_ = value;
	}
	public int GetFrieza3AdsWatched()
	{
		return this.frieza3AdsWatched_;
	}
	public void SetFrieza3AdsWatched(int value)
	{
		this.frieza3AdsWatched_ = value;
	}
	public int GetBlueVegetaAdsWatched()
	{
		return this.blueVegetaAdsWatched_;
	}
	public void SetZeni(int value)
	{
		this.zeni_ = value;
	}
	public List<string> unlockCharacter
	{
		get
		{
			return this.unlockCharacter_;
		}
		set
		{
			this.unlockCharacter_ = value;
		}
	}
	public void SetTotalAdsWatched(int value)
	{
		this.totalAdsWatched_ = value;
	}
	public int GetBoostPower()
	{
		return this.boostPower_;
	}
	public void SetBoostPower(int value)
	{
		this.boostPower_ = value;
	}
	public int GetBoostHp()
	{
		return this.boostHp_;
	}
	public void SetBlueVegetaAdsWatched(int value)
	{
		this.blueVegetaAdsWatched_ = value;
	}
	public int codeVersion
	{
		get
		{
			return this.codeVersion_;
		}
		set
		{
			this.codeVersion_ = value;
		}
	}
	public void SetBoostKi(int value)
	{
		this.boostKi_ = value;
	}
	public Dictionary<int, DailyTaskData> GetDailyTask()
	{
		return this.dailyTask_;
	}
	public void SetDailyTask(Dictionary<int, DailyTaskData> value)
	{
		this.dailyTask_ = value;
	}
	public Dictionary<string, int> GetIapPurchased()
	{
		return this.iapPurchased_;
	}
	public void SetIapPurchased(Dictionary<string, int> value)
	{
		this.iapPurchased_ = value;
	}
	public GameDifficult GetGameDifficult()
	{
		return this.gameDifficult_;
	}
	public void SetGameDifficult(GameDifficult value)
	{
		this.gameDifficult_ = value;
	}
	public void SetBoostHp(int value)
	{
		this.boostHp_ = value;
	}
	public void SetLastHeroChoose(int value)
	{
		this.lastHeroChoose_ = value;
	}
	public DateTime GetLastLogin()
	{
		return this.lastLogin_;
	}
	public void GetUnlockAds(DateTime value)
	{
		this.lastLogin_ = value;
	}
	public void SetStarterPackTime(DateTime value)
	{
		this.starterPackTime_ = value;
	}
	public void SetLastFreeCasino(DateTime value)
	{
		this.lastFreeCasino_ = value;
	}
	public DateTime GetStarterPackTime()
	{
		return this.starterPackTime_;
	}
	public DateTime GetLastFreeCasino()
	{
		return this.lastFreeCasino_;
	}

	/// <summary>
	/// Runs exactly the steps of InitData, so it also zeroes zeni and diamond and empties the
	/// unlocked character list.
	/// </summary>
	public void ResetCounters()
	{
		this.dayLogin_ = 0;
		this.zeni_ = 0;
		this.diamond_ = 0;
		this.rewardVideoView_ = 0;
		this.lastHeroChoose_ = 0;
		this.lastFreeCasino_ = DateTime.Now.AddYears(-1);
		this.starterPackTime_ = DateTime.Now;
		this.playedDay_ = 0;
		this.unlockCharacter_ = new List<string>();
	}

	/// <summary>
	/// Behaves like UnlockNewCharacter: it appends with no duplicate check.
	/// </summary>
	public void AddCharacterName(string name)
	{
		this.unlockCharacter_.Add(name);
	}
	public int GetUnlockedCharacterCount()
	{
		return this.unlockCharacter_.Count;
	}

	public int ReadTotalAds()
	{
		return this.totalAdsWatched_;
	}

	public void ReplaceUnlockCharacterList(List<string> value)
	{
		this.unlockCharacter_ = value;
	}

	public bool GetBuffGoldFlag()
	{
		return this.buffgold_;
	}

	public int GetPlayedDay()
	{
		return this.playedDay_;
	}

	public void SetPlayedDay(int value)
	{
		this.playedDay_ = value;
	}

	public int ReadRatingCounter()
	{
		return this.ratingCounter_;
	}

	public void WriteRatingCounter(int value)
	{
		this.ratingCounter_ = value;
	}

	public int ReadBlueVegetaAdsWatched()
	{
		return this.blueVegetaAdsWatched_;
	}

	public void WriteBlueVegetaAdsWatched(int value)
	{
		this.blueVegetaAdsWatched_ = value;
	}

	public int ReadTotalAdsCount()
	{
		return this.totalAdsWatched_;
	}

	public void WriteCodeVersion(int value)
	{
		this.codeVersion_ = value;
	}

	/// <summary>
	/// Has the same body as InitData and ResetCounters; any change to what a reset clears has to be
	/// repeated in all four methods to keep them matching.
	/// </summary>
	public void ResetProgress()
	{
		this.dayLogin_ = 0;
		this.zeni_ = 0;
		this.diamond_ = 0;
		this.rewardVideoView_ = 0;
		this.lastHeroChoose_ = 0;
		this.lastFreeCasino_ = DateTime.Now.AddYears(-1);
		this.starterPackTime_ = DateTime.Now;
		this.playedDay_ = 0;
		this.unlockCharacter_ = new List<string>();
	}

	public void WriteZeni(int value)
	{
		this.zeni_ = value;
	}

	public int GetRatingCount()
	{
		return this.ratingCounter_;
	}

	public void SetRatingCount(int value)
	{
		this.ratingCounter_ = value;
	}

	/// <summary>
	/// Shares boostPower_ with GetBoostPower and SetBoostPower; no reset changes it.
	/// </summary>
	public int boostPower
	{
		get
		{
			return this.boostPower_;
		}
		set
		{
			this.boostPower_ = value;
		}
	}

	public void WriteFriezaAdsCount(int value)
	{
		this.friezaAdsWatched_ = value;
	}

	public void SetBlueVegetaAdsCount(int value)
	{
		this.blueVegetaAdsWatched_ = value;
	}

	public Dictionary<string, int> ReadIapPurchased()
	{
		return this.iapPurchased_;
	}

	public DateTime ReadLastLogin()
	{
		return this.lastLogin_;
	}

	public void WriteLastLogin(DateTime value)
	{
		this.lastLogin_ = value;
	}

	/// <summary>
	/// Has the same body as InitData, so lastLogin_, the ad counters and the dictionaries keep
	/// their values across this call.
	/// </summary>
	public void ResetSession()
	{
		this.dayLogin_ = 0;
		this.zeni_ = 0;
		this.diamond_ = 0;
		this.rewardVideoView_ = 0;
		this.lastHeroChoose_ = 0;
		this.lastFreeCasino_ = DateTime.Now.AddYears(-1);
		this.starterPackTime_ = DateTime.Now;
		this.playedDay_ = 0;
		this.unlockCharacter_ = new List<string>();
	}

	public int CountUnlockedCharacter()
	{
		return this.unlockCharacter_.Count;
	}
}

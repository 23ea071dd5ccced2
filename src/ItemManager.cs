using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Welrinor;

/// <summary>
/// The player's gems, lives and wheel spins, kept in ObscuredPrefs. Lives come back one at a time,
/// every LIFE_REGEN_MINUTES, up to CapOfLife; the wait is counted from the saved time, so time that
/// passed while the game was closed counts too.
/// </summary>
public class ItemManager : WelrinorSingleton<ItemManager>
{
    public const int CapOfLife = 5;
    public const int LIFE_REGEN_MINUTES = 30;
    public const int START_GEMS = 100;

    /// <summary>
    /// How far the clock may run behind the latest time seen before timed rewards are held back.
    /// </summary>
    static readonly TimeSpan CLOCK_TOLERANCE = TimeSpan.FromMinutes(5);

    const string PP_GEMS = "ItemManager.gems";
    const string PP_LIFES = "ItemManager.lifes";
    const string PP_LIFE_TIME = "ItemManager.lifeTime";
    const string PP_INFINITE_LIFE_END = "ItemManager.infiniteLifeEnd";
    const string PP_SPINS = "ItemManager.spins";
    const string PP_LAST_SEEN = "ItemManager.lastSeen";

    public static Action GemsChanged = delegate { };
    public static Action LifeChanged = delegate { };
    public static Action SpinsChanged = delegate { };

    bool loaded;
    int gems;
    int lifes;
    int spins;
    // Start of the wait for the next life; only meaningful while lives are below the cap.
    DateTime lifeTime;
    DateTime infiniteLifeEnd;
    DateTime lastSeen;

    public static int Gems
    {
        get { return Instance.GetGems(); }
    }

    public static int Lifes
    {
        get { return Instance.GetLife(); }
    }

    public static int Spins
    {
        get
        {
            Instance.Load();
            return Instance.spins;
        }
    }

    static DateTime Now
    {
        get { return UnbiasedTime.Instance.UtcNow(); }
    }

    static TimeSpan RegenTime
    {
        get { return TimeSpan.FromMinutes(LIFE_REGEN_MINUTES); }
    }

    public bool HasInfiniteLife
    {
        get
        {
            Load();
            return Now < infiniteLifeEnd;
        }
    }

    public override void Initialize()
    {
        loaded = false;
        Load();
        RegenerateLives();
        GemsChanged();
        LifeChanged();
        SpinsChanged();
    }

    void Update()
    {
        RegenerateLives();
    }

    protected override void Save()
    {
        base.Save();
        Persist();
    }

    void Load()
    {
        if (loaded)
        {
            return;
        }
        loaded = true;
        gems = ObscuredPrefs.GetInt(PP_GEMS, START_GEMS);
        lifes = ObscuredPrefs.GetInt(PP_LIFES, CapOfLife);
        spins = ObscuredPrefs.GetInt(PP_SPINS, 0);
        lifeTime = ReadTime(PP_LIFE_TIME, Now);
        infiniteLifeEnd = ReadTime(PP_INFINITE_LIFE_END, DateTime.MinValue);
        lastSeen = ReadTime(PP_LAST_SEEN, Now);
    }

    void Persist()
    {
        Load();
        if (Now > lastSeen)
        {
            lastSeen = Now;
        }
        ObscuredPrefs.SetInt(PP_GEMS, gems);
        ObscuredPrefs.SetInt(PP_LIFES, lifes);
        ObscuredPrefs.SetInt(PP_SPINS, spins);
        ObscuredPrefs.SetLong(PP_LIFE_TIME, lifeTime.Ticks);
        ObscuredPrefs.SetLong(PP_INFINITE_LIFE_END, infiniteLifeEnd.Ticks);
        ObscuredPrefs.SetLong(PP_LAST_SEEN, lastSeen.Ticks);
    }

    static DateTime ReadTime(string key, DateTime defaultValue)
    {
        return new DateTime(ObscuredPrefs.GetLong(key, defaultValue.Ticks), DateTimeKind.Utc);
    }

    /// <summary>
    /// Adds the lives whose wait has passed. A clock set back before the wait began restarts the
    /// wait from now.
    /// </summary>
    void RegenerateLives()
    {
        Load();
        if (lifes >= CapOfLife)
        {
            return;
        }
        DateTime now = Now;
        if (now < lifeTime)
        {
            lifeTime = now;
            Persist();
            return;
        }
        int gained = (int)((now - lifeTime).Ticks / RegenTime.Ticks);
        if (gained > 0)
        {
            lifes = Math.Min(CapOfLife, lifes + gained);
            lifeTime = lifeTime.AddTicks(gained * RegenTime.Ticks);
            Persist();
            LifeChanged();
        }
    }

    /// <summary>
    /// False while the clock runs behind the latest time seen (it was set back), so timed rewards
    /// cannot be taken early.
    /// </summary>
    bool IsClockTrusted()
    {
        Load();
        return Now >= lastSeen - CLOCK_TOLERANCE;
    }

    #region Gems

    public int GetGems()
    {
        Load();
        return gems;
    }

    public void AddGems(int amount, ReasonLabel reason = ReasonLabel.Unknown)
    {
        Load();
        gems += amount;
        Persist();
        GemsChanged();
    }

    public bool TrySpendGems(int amount, ReasonLabel reason)
    {
        return TrySpendGems(amount, reason.ToString());
    }

    /// <summary>
    /// Spends the gems if there are enough; a price of 0 always succeeds.
    /// </summary>
    public bool TrySpendGems(int amount, string reason)
    {
        Load();
        if (amount > gems)
        {
            return false;
        }
        gems -= amount;
        Persist();
        GemsChanged();
        return true;
    }

    #endregion

    #region Lives

    /// <summary>
    /// The current lives; a full cap while infinite life lasts.
    /// </summary>
    public int GetLife()
    {
        RegenerateLives();
        return HasInfiniteLife ? CapOfLife : lifes;
    }

    public bool IsLifeFull()
    {
        return GetLife() >= CapOfLife;
    }

    /// <summary>
    /// Adds lives, never above the cap.
    /// </summary>
    public void AddLife(int count)
    {
        RegenerateLives();
        lifes = Math.Min(CapOfLife, lifes + count);
        Persist();
        LifeChanged();
    }

    /// <summary>
    /// Takes lives (none while infinite life lasts); leaving a full cap starts the wait for the
    /// next life.
    /// </summary>
    public void SpendLife(int count)
    {
        RegenerateLives();
        if (HasInfiniteLife)
        {
            return;
        }
        if (lifes >= CapOfLife)
        {
            lifeTime = Now;
        }
        lifes = Math.Max(0, lifes - count);
        Persist();
        LifeChanged();
    }

    /// <summary>
    /// The countdown to the next life (the life shop shows it); zero with full lives.
    /// </summary>
    public TimeSpan GetTimeToFullLife()
    {
        if (IsLifeFull())
        {
            return TimeSpan.Zero;
        }
        TimeSpan left = lifeTime + RegenTime - Now;
        return left > TimeSpan.Zero ? left : TimeSpan.Zero;
    }

    public bool CanRewardLives()
    {
        return IsClockTrusted();
    }

    #endregion

    #region Spins

    /// <summary>
    /// A free spin is given only when no spin is waiting, so daily free spins do not pile up.
    /// </summary>
    public void AddSpin(int count, bool isFree)
    {
        Load();
        if (isFree && spins > 0)
        {
            return;
        }
        spins += count;
        Persist();
        SpinsChanged();
    }

    public void SpendSpin(int count)
    {
        Load();
        spins = Math.Max(0, spins - count);
        Persist();
        SpinsChanged();
    }

    public bool CanRewardSpinWheel()
    {
        return IsClockTrusted();
    }

    #endregion

    public bool CanRewardQuest()
    {
        return IsClockTrusted();
    }
}

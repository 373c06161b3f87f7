/*
 * Keeps the player's saved progress: coins, tickets, three scores, a play count, first-time flags,
 * the rating flag, a gift day, and the ads-removed and big-gift flags. Each value is cached in a
 * field and also stored under its own string key. The alias sends every call to the PreviewLabs
 * PlayerPrefs rather than UnityEngine's. Once the constructor has loaded the fields, every
 * property setter updates the field and then storage, so the two agree after any set. The
 * achievement flags are static and are not cached.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// The saved player. Each setter writes to PlayerPrefs; the constructor reads the saved values
/// and counts this launch.
/// </summary>
public class Player
{
    /// <summary>
    /// Saved values are found only by these key strings, so renaming one makes the next load fall
    /// back to its default.
    /// </summary>
    public const string INT_COINS = "INT_COINS";
    public const string INT_TICKETS = "INT_TICKETS";
    /// <summary>
    /// This is a prefix, not a full key: the three scores are stored as "INT_SCORE0", "INT_SCORE1"
    /// and "INT_SCORE2".
    /// </summary>
    public const string INT_SCORE = "INT_SCORE";
    public const string INT_PLAYGAMENUM = "INT_PLAYGAMENUM";
    public const string STR_FRIST_CC = "STR_FRIST_CC";
    public const string STR_FRIST_HS = "STR_FRIST_HS";
    public const string STR_FRIST_CCOMBO = "STR_FRIST_CCOMBO";
    public const string STR_FRIST_ERRORROAD = "STR_FRIST_ERRORROAD";
    public const string STR_RATESHOWED = "STR_RATESHOWED";
    public const string INT_OPENAPPLICATIONNUM = "INT_OPENAPPLICATIONNUM";
    public const string INT_SHOW_GIFTDAY = "INT_SHOW_GIFTDAY";
    public const string STR_REMOVEADS = "STR_REMOVEADS";
    public const string STR_BIGGIFT = "STR_BIGGIFT";

    /// <summary>
    /// Read and written only through the properties below, which keep storage in step.
    /// </summary>
    int coins;
    int tickets;
    int score0;
    int score1;
    int score2;
    int playGameNum;
    /// <summary>
    /// On a fresh install these four start true and stay true until something sets them false.
    /// </summary>
    bool fristCC;
    bool fristHS;
    bool fristCCombo;
    bool fristErrorRoad;
    bool rateShowed;
    int openApplicationNum;
    int show_GiftDay;
    bool removeAds;
    bool bigGift;

    public Player()
    {
        // A new player starts with 2000 coins.
        coins = PlayerPrefs.GetInt(INT_COINS, 2000);
        tickets = PlayerPrefs.GetInt(INT_TICKETS, 0);
        // The digit added to the prefix matches the score's number, so Score1 lives under
        // "INT_SCORE1".
        score0 = PlayerPrefs.GetInt(INT_SCORE + 0, 0);
        score1 = PlayerPrefs.GetInt(INT_SCORE + 1, 0);
        score2 = PlayerPrefs.GetInt(INT_SCORE + 2, 0);
        // The first play is number 1, which shows the reminder.
        playGameNum = PlayerPrefs.GetInt(INT_PLAYGAMENUM, 1);
        fristCC = PlayerPrefs.GetBool(STR_FRIST_CC, true);
        fristHS = PlayerPrefs.GetBool(STR_FRIST_HS, true);
        fristCCombo = PlayerPrefs.GetBool(STR_FRIST_CCOMBO, true);
        fristErrorRoad = PlayerPrefs.GetBool(STR_FRIST_ERRORROAD, true);
        rateShowed = PlayerPrefs.GetBool(STR_RATESHOWED, false);
        show_GiftDay = PlayerPrefs.GetInt(INT_SHOW_GIFTDAY, 0);
        removeAds = PlayerPrefs.GetBool(STR_REMOVEADS, false);
        bigGift = PlayerPrefs.GetBool(STR_BIGGIFT, false);
        // Counts this launch, so the first launch reads 1.
        OpenApplicationNum = PlayerPrefs.GetInt(INT_OPENAPPLICATIONNUM, 0) + 1;
    }

    /// <summary>
    /// Setters store whatever they are given, negative or unchanged values included; nothing here
    /// clamps or checks them.
    /// </summary>
    public int Coins { get { return coins; } set { coins = value; PlayerPrefs.SetInt(INT_COINS, value); } }
    public int Tickets { get { return tickets; } set { tickets = value; PlayerPrefs.SetInt(INT_TICKETS, value); } }
    /// <summary>
    /// Scores are three separate slots rather than an array, one per suffix.
    /// </summary>
    public int Score0 { get { return score0; } set { score0 = value; PlayerPrefs.SetInt(INT_SCORE + 0, value); } }
    public int Score1 { get { return score1; } set { score1 = value; PlayerPrefs.SetInt(INT_SCORE + 1, value); } }
    public int Score2 { get { return score2; } set { score2 = value; PlayerPrefs.SetInt(INT_SCORE + 2, value); } }
    public int PlayGameNum { get { return playGameNum; } set { playGameNum = value; PlayerPrefs.SetInt(INT_PLAYGAMENUM, value); } }
    public bool FristCC { get { return fristCC; } set { fristCC = value; PlayerPrefs.SetBool(STR_FRIST_CC, value); } }
    public bool FristHS { get { return fristHS; } set { fristHS = value; PlayerPrefs.SetBool(STR_FRIST_HS, value); } }
    public bool FristCCombo { get { return fristCCombo; } set { fristCCombo = value; PlayerPrefs.SetBool(STR_FRIST_CCOMBO, value); } }
    public bool FristErrorRoad { get { return fristErrorRoad; } set { fristErrorRoad = value; PlayerPrefs.SetBool(STR_FRIST_ERRORROAD, value); } }
    public bool RateShowed { get { return rateShowed; } set { rateShowed = value; PlayerPrefs.SetBool(STR_RATESHOWED, value); } }
    public int OpenApplicationNum { get { return openApplicationNum; } set { openApplicationNum = value; PlayerPrefs.SetInt(INT_OPENAPPLICATIONNUM, value); } }
    public int Show_GiftDay { get { return show_GiftDay; } set { show_GiftDay = value; PlayerPrefs.SetInt(INT_SHOW_GIFTDAY, value); } }
    public bool RemoveAds { get { return removeAds; } set { removeAds = value; PlayerPrefs.SetBool(STR_REMOVEADS, value); } }
    public bool BigGift { get { return bigGift; } set { bigGift = value; PlayerPrefs.SetBool(STR_BIGGIFT, value); } }

    #region 成就
    // Achievement flags, read and written straight through PlayerPrefs.
    public static bool B_Richie_Rich_Bronze { get { return PlayerPrefs.GetBool("B_Richie_Rich_Bronze"); } set { PlayerPrefs.SetBool("B_Richie_Rich_Bronze", value); } }
    /// <summary>
    /// These need no Player instance, and every get reads storage again rather than a cached field.
    /// </summary>
    public static bool B_Richie_Rich_Bronze2 { get { return PlayerPrefs.GetBool("B_Richie_Rich_Bronze2"); } set { PlayerPrefs.SetBool("B_Richie_Rich_Bronze2", value); } }
    public static bool B_Richie_Rich_Bronze3 { get { return PlayerPrefs.GetBool("B_Richie_Rich_Bronze3"); } set { PlayerPrefs.SetBool("B_Richie_Rich_Bronze3", value); } }
    public static bool B_The_Champion_Bronze { get { return PlayerPrefs.GetBool("B_The_Champion_Bronze"); } set { PlayerPrefs.SetBool("B_The_Champion_Bronze", value); } }
    public static bool B_The_Champion_Bronze2 { get { return PlayerPrefs.GetBool("B_The_Champion_Bronze2"); } set { PlayerPrefs.SetBool("B_The_Champion_Bronze2", value); } }
    public static bool B_The_Champion_Bronze3 { get { return PlayerPrefs.GetBool("B_The_Champion_Bronze3"); } set { PlayerPrefs.SetBool("B_The_Champion_Bronze3", value); } }
    #endregion
}

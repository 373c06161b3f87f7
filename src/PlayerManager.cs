/*
 * Singleton in front of the Player record. It adds and spends coins and tickets with balance
 * checks, and its setters only let the three scores rise. It also exposes first-time, rating, ad
 * and gift flags. At construction it decides whether the daily opening gift is shown.
 */
using System;
using UnityEngine;
using PreviewLabs;

public class PlayerManager
{
    public static PlayerManager Instance;
    Player player;
    public bool showOpenGift;
    public PlayerManager()
    {
        Instance = this;
        player = new Player();
        // No gift on the first app open, or once the big gift is bought; then showOpenGift keeps
        // its default false.
        if (OpenApplicationNum != 1 && !BigGift)
        {
            // Only the day of the month is stored. If the gift was last shown on the 5th, an open
            // on the 5th of any month shows nothing. Any other day shows it and records that day.
            if (System.DateTime.Now.Day != Show_GiftDay)
            {
                showOpenGift = true;
                Show_GiftDay = System.DateTime.Now.Day;
            }
            else
            {
                showOpenGift = false;
            }
        }
    }
    public void AddCoins(int num)
    {
        player.Coins += num;
    }
    /// <summary>
    /// Spends only when the balance covers the amount: with 50 coins, GetCoins(80) returns false
    /// and leaves 50.
    /// </summary>
    public bool GetCoins(int num)
    {
        if (num <= player.Coins)
        {
            player.Coins -= num;
            return true;
        }
        return false;
    }
    public void AddTickets(int num)
    {
        player.Tickets += num;
    }
    /// <summary>
    /// Same balance check as GetCoins, applied to tickets.
    /// </summary>
    public bool GetTickets(int num)
    {
        if (num <= player.Tickets)
        {
            player.Tickets -= num;
            return true;
        }
        return false;
    }
    public int Score0
    {
        get { return player.Score0; }
        set
        {
            // Only a higher value is stored: with Score0 at 120, assigning 90 is ignored.
            if (value > Score0)
            {
                player.Score0 = value;
            }
        }
    }
    public int Score1
    {
        get { return player.Score1; }
        set
        {
            if (value > Score1)
            {
                player.Score1 = value;
            }
        }
    }
    public int Score2
    {
        get { return player.Score2; }
        set
        {
            if (value > Score2)
            {
                player.Score2 = value;
            }
        }
    }
    public int BasetScore
    {
        get
        {
            int max = Score0;
            // Picks the largest of the three: for 5, 3, 8 this branch takes Score2. When Score1 is
            // at least Score2, only Score1 is compared against Score0.
            if (Score1 < Score2)
            {
                if (Score2 > max)
                {
                    max = Score2;
                }
            }
            else if (Score1 > max)
            {
                max = Score1;
            }
            return max;
        }
    }
    public int Coins
    {
        get { return player.Coins; }
    }
    public int Tickets
    {
        get { return player.Tickets; }
    }
    public int MaxScore
    {
        get
        {
            // Same result as BasetScore, but read through the static Instance instead of this
            // object.
            int max = Instance.player.Score0;
            if (Instance.player.Score1 > max)
            {
                max = Instance.player.Score1;
            }
            if (Instance.player.Score2 > max)
            {
                max = Instance.player.Score2;
            }
            return max;
        }
    }
    public int PlayGameNum//玩家玩游戏次数
    {
        get { return player.PlayGameNum; }
        set { player.PlayGameNum = value; }
    }
    public bool FristCC
    {
        get { return player.FristCC; }
        set { player.FristCC = value; }
    }
    public bool FristHS
    {
        get { return player.FristHS; }
        set { player.FristHS = value; }
    }
    public bool FristCCombo
    {
        get { return player.FristCCombo; }
        set { player.FristCCombo = value; }
    }
    public bool FristErrorRoad
    {
        get { return player.FristErrorRoad; }
        set { player.FristErrorRoad = value; }
    }
    public bool RateShowed
    {
        get { return player.RateShowed; }
        set { player.RateShowed = value; }
    }
    public int OpenApplicationNum
    {
        get { return player.OpenApplicationNum; }
        set { player.OpenApplicationNum = value; }
    }
    private int Show_GiftDay
    {
        get { return player.Show_GiftDay; }
        set { player.Show_GiftDay = value; }
    }
    public bool RemoveAds
    {
        get { return player.RemoveAds; }
        set { player.RemoveAds = value; }
    }
    public bool BigGift
    {
        get { return player.BigGift; }
        set
        {
            player.BigGift = value;
            // Setting BigGift also sets RemoveAds to the same value, so clearing it clears
            // RemoveAds too.
            player.RemoveAds = value;
        }
    }
}

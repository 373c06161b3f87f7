/*
 * Static entry points for game code. Each full-screen or banner request checks
 * PlayerManager.Instance.RemoveAds before forwarding to AdsBehaviour.Instance. With ads removed,
 * the full and exit calls still run their action at once. Hiding the banner and getting free coins
 * skip that check.
 */
using System;

public class AdsManager
{
    public static void ShowFullAds(Action action)
    {
        // The action is invoked without a null check, so callers must pass one when ads may be
        // removed.
        if (PlayerManager.Instance.RemoveAds)
        {
            action.Invoke();
        }
        else
        {
            AdsBehaviour.Instance.showAllAds(action);
        }
    }

    public static void ShowExitAds(Action action)
    {
        if (PlayerManager.Instance.RemoveAds)
        {
            action.Invoke();
        }
        else
        {
            AdsBehaviour.Instance.showUnityAds(action);
        }
    }

    public static void HideBanner()
    {
        AdsBehaviour.Instance.hideBanner();
    }

    public static void ShowBanner()
    {
        if (PlayerManager.Instance.RemoveAds)
        {
            return;
        }
        AdsBehaviour.Instance.displayBanner();
    }

    public static void GetFreeCoins()
    {
        // Picks either rewarded path with equal chance, since the range yields 0 or 1.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            AdsBehaviour.Instance.ShowRewordAds();
        }
        else
        {
            AdsBehaviour.Instance.ShowRewordAdsChartboost();
        }
    }
}

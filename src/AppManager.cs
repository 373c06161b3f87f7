using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's platform front: package check, ads at the game's turning points, store pages.
/// </summary>
public class AppManager
{
    public static void SetPackage(string packageName)
    {
        MyApploction.packageName = packageName;
    }

    /// <summary>
    /// True only when the installed package is the game's own.
    /// </summary>
    public static bool CheckPackage()
    {
        return Application.identifier == MyApploction.packageName;
    }

    // 进入主菜单: 横幅广告
    public static void GameStart()
    {
        if (!PlayerManager.Instance.RemoveAds && AdmobAds._bannerView == null)
        {
            AdmobAds.admobAds.showBanner();
        }
        AdsManager.ShowBanner();
    }

    public static void GamePause(Action action)
    {
        AdsManager.ShowFullAds(action);
    }

    public static void GameOver(Action action)
    {
        AdsManager.ShowFullAds(action);
    }

    public static void ExitGame(Action action)
    {
        AdsManager.ShowExitAds(action);
    }

    /// <summary>
    /// Runs action after the ad, then loads the chosen map's scene.
    /// </summary>
    public static void LoadGame(Action action)
    {
        AdsManager.ShowFullAds(() =>
        {
            action();
            SceneManager.LoadSceneAsync(MapManager.Instance.currentMap.MapName);
        });
    }

    public static void RateGame()
    {
        OpenStorePage(MyApploction.packageName);
    }

    public static void ShareOther()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + MyApploction.packageName);
    }

    public static void OpenStorePage(string packageName)
    {
        Application.OpenURL("market://details?id=" + packageName);
    }
}

/*
 * Contract for refreshing coins, given the showParticel flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;
using GoogleMobileAds.Api;

public interface IGetCoinsUpdate {

    void UpdateCoins(bool showParticel);
}

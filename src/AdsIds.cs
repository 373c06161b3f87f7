/// <summary>
/// Ad unit and game ids read by AdmobAds and UnityAds (the networks' test ids).
/// </summary>
public class AdsIds
{
    public const string admobBannerId = "ca-app-pub-3940256099942544/6300978111";
    public const string admobFullId = "ca-app-pub-3940256099942544/1033173712";
    public const string admobRewardId = "ca-app-pub-3940256099942544/5224354917";
    public const string unityId = "1234567";
}

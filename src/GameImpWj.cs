/*
 * GameInterface implementation that AdmobAds and UnityAds call when a rewarded video finishes. It
 * grants the reward by GameContext.adGetType and ignores the coin argument. It then resets the
 * type to None and runs, then clears, the one-shot coin display update and completion callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameImpWj : GameInterface
{
    public override void AddCoins(int coin)
    {
            switch (GameContext.gameContext.adGetType)
        {

                case AdGetType.GetCoinInGrage:
                    PlayerManager.Instance.AddCoins(5000);
                    break;
                case AdGetType.GetCar:

                    break;
                case AdGetType.GetMap:

                    break;
                case AdGetType.GetLifeInGame:
                    GameMgr.Instance.GameController.GetLife();

                    break;
            }
            // Reset after every reward so a later reward with no new type set grants nothing.
            GameContext.gameContext.adGetType = AdGetType.None;
        


        if (GameContext.gameContext.getCoinsUpdate != null)
        {
            GameContext.gameContext.getCoinsUpdate.UpdateCoins(false);
            GameContext.gameContext.getCoinsUpdate = null;
            
        }
        if (GameContext.OnRewardAdsCompleteAction!=null)
        {
            GameContext.OnRewardAdsCompleteAction.Invoke();
            GameContext.OnRewardAdsCompleteAction = null;
        }
    }
}

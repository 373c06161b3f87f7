/*
 * Static hook for rewards; AddCoins does nothing unless a subclass such as GameImpWj overrides it.
 */
using UnityEngine;

public class GameInterface
{
    public static GameInterface gameInterface = null;

    public void SetInterface(GameInterface instance)
    {
        gameInterface = instance;
    }

    public virtual void AddCoins(int coins)
    {

    }

}

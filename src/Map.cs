/*
 * Holds one map's unlock state, read from PreviewLabs.PlayerPrefs and GameDataGet at construction.
 * The Locked and AdNum setters save each change under their key prefix plus the map id, e.g.
 * "AD_NUM2".
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Map
{
    public const string STR_MAPLOCKED = "STR_MAPLOCKED";
    public const string STR_MAPTYPESCORE = "STR_MAPTYPESCORE";
    public const string MAP_AD_NUM = "AD_NUM";
    int id;
    public UnLockType unLockType;
    float price;
    bool locked;
    public ModeType type;


    public string MapName
    {
        get;
        private set;
    }
    public bool Locked
    {
        get { return locked; }
        set
        {
            locked = value;
            PlayerPrefs.SetBool(STR_MAPLOCKED + Id, value);
        }
    }
    public float Price
    {
        get
        {
            // For ad-unlocked maps the price is the ads still needed: price 4 with 1 ad watched
            // gives 3. Other types return the configured price.
            if (unLockType == UnLockType.Ads)
            {
                return price - adNum;
            }
            return price;
        }
    }

    public int Id
    {
        get { return id; }
    }

    int adNum;
    public int AdNum
    {
        get { return adNum; }
        set
        {
            adNum = value;
            PlayerPrefs.SetInt(MAP_AD_NUM + id, value);
        }
    }
    public Map(int id)
    {
        this.id = id;
        // Maps with no saved flag start locked.
        locked = PlayerPrefs.GetBool(STR_MAPLOCKED + id, true);
        adNum = PlayerPrefs.GetInt(MAP_AD_NUM + id, 0);
        MapData mapData = GameDataGet.Instance.GetMapInfoCoinOrDiaAndPrice(id);
        unLockType = mapData.unLockType;
        price = mapData.price;
        MapName = mapData.mapName;
    }
}

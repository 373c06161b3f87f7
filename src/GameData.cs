/// <summary>
/// Plain data holders: one upgrade step, a car's unlock terms, and a map's unlock terms.
/// </summary>
public class CarUpData
{
    //类型
    public CoinDiamond coinDiamond;
    //价格
    public int price;
    public float theValue;
}
public class CarData
{
    public string carName;
    public UnLockType unLockType;
    public float price;
    public int toMaxPrice;
}
public class MapData
{
    public string mapName;
    public UnLockType unLockType;
    public float price;
}

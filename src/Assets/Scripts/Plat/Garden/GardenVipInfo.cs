/// <summary>
/// 花园等级特权信息(garden_vip.csv 一行)
/// </summary>
public class GardenVipInfo
{
    public int GardenLevel;         //花园等级
    public string Condition;        //升级条件
    public int MaxMoney;            //金币容量
    public int MaxBox;              //宝箱容量
    public string BoxDropRate;      //宝箱掉落率加成
    public string ProduceAddition;  //产量加成
    public int WaterGetMoney;       //浇水一次获得金币

    public GardenVipInfo(int gardenLevel, string condition, int maxMoney, int maxBox, string boxDropRate, string produceAddition, int waterGetMoney)
    {
        GardenLevel = gardenLevel;
        Condition = condition;
        MaxMoney = maxMoney;
        MaxBox = maxBox;
        BoxDropRate = boxDropRate;
        ProduceAddition = produceAddition;
        WaterGetMoney = waterGetMoney;
    }
}

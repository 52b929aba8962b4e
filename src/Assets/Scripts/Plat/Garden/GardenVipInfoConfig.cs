using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 花园等级特权配置表
/// </summary>
public class GardenVipInfoConfig : ConfigBase
{
    private Dictionary<int, GardenVipInfo> gardenVipInfoList;

    public GardenVipInfoConfig() { }

    protected override void Initialize()
    {
        base.Initialize();
        Encoding = System.Text.Encoding.UTF8;
        NeedSaveConfig = false;
        ConfigFileName = "garden_vip.csv";
        ConfigUpdatePath = "/config/garden_vip.csv";
    }

    public override void LoadConfig()
    {
        base.LoadConfig();
    }

    public override void Dispose()
    {
        base.Dispose();
        if (gardenVipInfoList != null)
        {
            gardenVipInfoList.Clear();
        }
        gardenVipInfoList = null;
    }

    protected override void PraseOneLineData(ArrayList dataArray)
    {
        base.PraseOneLineData(dataArray);
        if (dataArray != null && dataArray.Count > 6)
        {
            if (gardenVipInfoList == null)
            {
                gardenVipInfoList = new Dictionary<int, GardenVipInfo>();
            }
            GardenVipInfo temp = new GardenVipInfo(UnityUtilty.ConvertData<int>(dataArray[0]),
                                                   UnityUtilty.ConvertData<string>(dataArray[1]),
                                                   UnityUtilty.ConvertData<int>(dataArray[2]),
                                                   UnityUtilty.ConvertData<int>(dataArray[3]),
                                                   UnityUtilty.ConvertData<string>(dataArray[4]),
                                                   UnityUtilty.ConvertData<string>(dataArray[5]),
                                                   UnityUtilty.ConvertData<int>(dataArray[6]));
            gardenVipInfoList.Add(temp.GardenLevel, temp);
        }
    }

    public Dictionary<int, GardenVipInfo> GetAllGardenVipInfo()
    {
        return gardenVipInfoList;
    }

    public GardenVipInfo GetGardenVipInfoByLevel(int gardenLevel)
    {
        GardenVipInfo info = null;
        if (gardenVipInfoList != null)
        {
            gardenVipInfoList.TryGetValue(gardenLevel, out info);
        }
        return info;
    }
}

/*
 * Parses vip.csv into VipInfo records keyed by VIP level, each carrying a list of reward tools
 * decoded from one column. The dictionary is created when the first row is parsed and is emptied
 * and dropped by Dispose. GetVipInfoByLevel reads it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;

public class VipInfoConfig : ConfigBase
{
    private Dictionary<int, VipInfo> vipInfoList;

    public VipInfoConfig() { }

    protected override void Initialize()
    {
        base.Initialize();
        Encoding = System.Text.Encoding.UTF8;
        NeedSaveConfig = false;
        ConfigFileName = "vip.csv";
        ConfigUpdatePath = "/config/vip.csv";
    }

    public override void LoadConfig()
    {
        base.LoadConfig();
    }

    public override void Dispose()
    {
        base.Dispose();
        if (vipInfoList != null)
        {
            vipInfoList.Clear();
        }
        vipInfoList = null;
    }
    protected override void PraseOneLineData(ArrayList dataArray)
    {
        base.PraseOneLineData(dataArray);
        // Rows need five columns: integers at 0 to 2, rewards at 3 and text at 4.
        if (dataArray != null && dataArray.Count > 4)
        {
            if (vipInfoList == null)
            {
                vipInfoList = new Dictionary<int, VipInfo>();
            }

            // The reward list is created up front, so a blank column 3 gives an empty list, never
            // null.
            List<RewardToolInfo> reward = new List<RewardToolInfo>();
            if (dataArray[3] != null && !string.IsNullOrEmpty(dataArray[3].ToString()))
            {
                // Column 3 has entries split by ';', each in the form "toolId,amount", so
                // "1001,5;1002,2" gives two RewardToolInfo. An entry without a comma throws
                // IndexOutOfRangeException at tempReward[1].
                string[] tempToolReward = dataArray[3].ToString().Split(';');
                foreach (var item in tempToolReward)
                {
                    string[] tempReward = item.ToString().Split(',');
                    RewardToolInfo rewardInfo = new RewardToolInfo(UnityUtilty.ConvertData<int>(tempReward[0]),
                                                                   UnityUtilty.ConvertData<int>(tempReward[1]));
                    reward.Add(rewardInfo);
                }
            }
            VipInfo temp = new VipInfo(UnityUtilty.ConvertData<int>(dataArray[0]),
                                       UnityUtilty.ConvertData<int>(dataArray[1]),
                                       UnityUtilty.ConvertData<int>(dataArray[2]),
                                       reward,
                                       dataArray[4].ToString());
            // Keyed by VipLevel; a duplicate level throws ArgumentException.
            vipInfoList.Add(temp.VipLevel,temp);
        }
    }

    /// <summary>
    /// Precondition: the level must already be loaded, because the dictionary indexer throws
    /// KeyNotFoundException for an unknown key. Null comes back only when no row has been parsed or
    /// after Dispose.
    /// </summary>
    public VipInfo GetVipInfoByLevel(int levelId)
    {
        if (vipInfoList != null)
        {
            return vipInfoList[levelId];
        }
        return null;
    }
}

/*
 * Fills one row of the VIP rules table from a GardenVipInfo; a null entry leaves the row
 * untouched.
 */
using UnityEngine;

public class GardenVipRuleRowItem : pvz_monobase {

    public UILabel GardenLevel;
    public UILabel Condition;
    public UILabel CoinContain;
    public UILabel BoxContain;
    public UILabel DropBoxRateAdd;
    public UILabel ProduceAdd;
    public UILabel WaterOneTime;
	public void InitGardenVipRuleItem(GardenWindowControl gardenControl,GardenVipInfo vipInfo)
	{
         if(vipInfo!=null)
        {
                GardenLevel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@garden018",vipInfo.GardenLevel.ToString());
                Condition.text = vipInfo.Condition;
                // Coin caps of 10000 or more are shown in units of 10000 with two decimals: 25000
                // becomes 2.50W.
                if (vipInfo.MaxMoney < 10000)
                {
                    CoinContain.text = vipInfo.MaxMoney.ToString();
                }
                else
                {
                    CoinContain.text = (vipInfo.MaxMoney / 10000f).ToString("f2")+"W";
                }
                BoxContain.text = vipInfo.MaxBox.ToString();
                DropBoxRateAdd.text = vipInfo.BoxDropRate;
                ProduceAdd.text = vipInfo.ProduceAddition;
                WaterOneTime.text = vipInfo.WaterGetMoney.ToString();
        }
	}
}

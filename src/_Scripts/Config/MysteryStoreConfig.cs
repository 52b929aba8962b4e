/*
 * Loads secretshop.csv into a public table of MysteryShopConfigData keyed by the first column,
 * with the next three columns converted to int. The table is replaced on each LoadConfig and
 * nulled by Dispose. The lookup logs an error for ids it cannot find.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class MysteryStoreConfig : ConfigBase
{
	public Dictionary<int, MysteryShopConfigData> merchandiseTable;
	public MysteryStoreConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();

		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "secretshop.csv";
		ConfigUpdatePath = "/config/secretshop.csv";
	}

	public override void LoadConfig()
	{
		merchandiseTable = new Dictionary<int, MysteryShopConfigData>();

		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();

		if (merchandiseTable != null)
		{
			merchandiseTable.Clear();
		}
		merchandiseTable = null;
		
	}

	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);

		// Count > 3 requires four columns, indexes 0 to 3. A repeated id in column 0 makes Add
		// throw.
		if (dataArray != null && dataArray.Count > 3)
		{
			int merchanid = UnityUtilty.ConvertData<int>(dataArray[0]);
			
			MysteryShopConfigData tempMerchandis = new MysteryShopConfigData(merchanid,
													UnityUtilty.ConvertData<int>(dataArray[1]),
													UnityUtilty.ConvertData<int>(dataArray[2]),
													UnityUtilty.ConvertData<int>(dataArray[3]));

			merchandiseTable.Add(merchanid, tempMerchandis);
		}
	}

	public MysteryShopConfigData GetMysteryGoodsInfoById(int merchandisesInfoId)
	{
		// A null table (not loaded, or disposed) returns null without logging. Only a loaded table
		// that lacks the id logs the error below.
		if (merchandiseTable == null)
		{
			return null;
		}
		if (merchandiseTable.ContainsKey(merchandisesInfoId))
		{
			return merchandiseTable[merchandisesInfoId];
		}
		Debug.LogError("配置中没有商品id为："+merchandisesInfoId +"的商品，请确认");
		return null;
	}
}

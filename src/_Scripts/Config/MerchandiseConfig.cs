/*
 * Loads merchandises.csv into a table of MerchandisesInfo keyed by the integer in the first
 * column, and answers lookups by that id. LoadConfig swaps in an empty table before
 * base.LoadConfig, and PraseOneLineData fills it one row at a time. Dispose clears the table and
 * sets it to null, after which every lookup returns null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class MerchandiseConfig : ConfigBase
{
	public Dictionary<int, MerchandisesInfo> merchandiseTable;
	public MerchandiseConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "merchandises.csv";
		ConfigUpdatePath = "/config/merchandises.csv";
	}

	public override void LoadConfig()
	{
		// PraseOneLineData writes into this table, so it has to exist before any row is parsed.
		// Creating a new one here also drops whatever an earlier load put in.
		merchandiseTable = new Dictionary<int, MerchandisesInfo>();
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
		// A row needs at least seven columns (indexes 0 to 6). Shorter rows are skipped without a
		// log, and every one of the seven cells is converted to int.
		if (dataArray != null && dataArray.Count > 6)
		{
			int merchanid = UnityUtilty.ConvertData<int>(dataArray[0]);
			MerchandisesInfo tempMerchandis = new MerchandisesInfo(merchanid,
													UnityUtilty.ConvertData<int>(dataArray[1]),
													UnityUtilty.ConvertData<int>(dataArray[2]),
													UnityUtilty.ConvertData<int>(dataArray[3]),
													UnityUtilty.ConvertData<int>(dataArray[4]),
													UnityUtilty.ConvertData<int>(dataArray[5]),
													UnityUtilty.ConvertData<int>(dataArray[6]));
			if(merchandiseTable.ContainsKey(merchanid))
			{
				Debug.LogError("has exist merchandis id::::" +merchanid +"  please check it....");
			}
			// Dictionary.Add throws on a key it already holds, so merchandise ids must be unique
			// within the file.
			merchandiseTable.Add(merchanid, tempMerchandis);
		}
	}

	public MerchandisesInfo GetMerchandisesInfoById(int merchandisesInfoId)
	{
		// The table is null before LoadConfig and after Dispose. An unknown id also gives null, so
		// callers need only one null check.
		if (merchandiseTable == null)
		{
			return null;
		}
		if (merchandiseTable.ContainsKey(merchandisesInfoId))
		{
			return merchandiseTable[merchandisesInfoId];
		}
		return null;
	}
}

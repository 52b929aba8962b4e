/*
 * Loads exchange.csv into ToolExchangeInfo records keyed by exchange id. LoadConfig creates a
 * fresh table before the base load, PraseOneLineData fills it row by row, and
 * GetToolExchagneInfoById reads it, returning null when the table or the id is absent.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;

public class ToolExchangeConfig : ConfigBase
{
public	Dictionary<int,ToolExchangeInfo> exchangeTable;

public ToolExchangeConfig()
  { }

protected override void Initialize()
	{
		base.Initialize();
		this.Encoding = System.Text.Encoding.UTF8;
		this.NeedSaveConfig = false;
		this.ConfigFileName="exchange.csv";
		this.ConfigUpdatePath="/config/exchange.csv";
	}

public override void LoadConfig()
{
	// PraseOneLineData adds to the table without a null check, so the table must exist before any
	// row is parsed; a new table also drops the rows of an earlier load.
	exchangeTable = new Dictionary<int, ToolExchangeInfo>();
	base.LoadConfig();
}

public override void Dispose()
{
	base.Dispose();
	if(exchangeTable!=null)
		exchangeTable.Clear();
	exchangeTable = null;
}

protected override void PraseOneLineData (ArrayList dataArray)
{
	base.PraseOneLineData (dataArray);
	if (dataArray != null && dataArray.Count>1) {
		List<ToolExchangeInfo.ExchangeList> curToolExchangeList = new List<ToolExchangeInfo.ExchangeList>();
		// Column 1 lists entries split by ';', each made of three comma-separated integers, so
		// "1,2,3;4,5,6" yields two ExchangeList entries. An entry with fewer than three parts
		// throws IndexOutOfRangeException, and non-numeric text makes Convert.ToInt32 throw
		// FormatException.
		string[] toolArray=dataArray[1].ToString().Split(';');
		for (int i=0; i!=toolArray.Length; i++) {
			string[] tempToolList=toolArray[i].Split(',');
			ToolExchangeInfo.ExchangeList curList=new ToolExchangeInfo.ExchangeList(System.Convert.ToInt32(tempToolList[0]),System.Convert.ToInt32(tempToolList[1]),System.Convert.ToInt32(tempToolList[2]));
			curToolExchangeList.Add(curList);
		}

		int curToolExchangeId=UnityUtilty.ConvertData<int>(dataArray[0]);
		ToolExchangeInfo curToolExchangeInfo= new ToolExchangeInfo(curToolExchangeId,curToolExchangeList);
		// A repeated exchange id throws ArgumentException.
		exchangeTable.Add(curToolExchangeId,curToolExchangeInfo);
	}
}

public ToolExchangeInfo GetToolExchagneInfoById(int exchangeToolId)
{
	if (exchangeTable == null || !exchangeTable.ContainsKey(exchangeToolId)) {
		return null;
	}
	return exchangeTable [exchangeToolId];
}

}

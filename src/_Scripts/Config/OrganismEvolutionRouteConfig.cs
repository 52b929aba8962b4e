/*
 * Loads organism_evolution_route.csv into a private table of OrganismEvolutionRouteInfo keyed by
 * the first column. Four further integer columns are read per row. The table is rebuilt on each
 * LoadConfig and nulled by Dispose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 生物进化路线表(查找，可否进化等)
/// </summary>
public class OrganismEvolutionRouteConfig : ConfigBase
{
	private Dictionary<int, OrganismEvolutionRouteInfo> organismEvolutionRouteList;

	public OrganismEvolutionRouteConfig()
		: base()
	{ }

	protected override void Initialize()
	{
		base.Initialize();
		Encoding = Encoding.UTF8;
		NeedSaveConfig = false;
		ConfigFileName = "organism_evolution_route.csv";
		ConfigUpdatePath = "/config/organism_evolution_route.csv";
	}

	public override void LoadConfig()
	{
		organismEvolutionRouteList = new Dictionary<int, OrganismEvolutionRouteInfo>();
		base.LoadConfig();
	}

	public override void Dispose()
	{
		base.Dispose();
		if (organismEvolutionRouteList != null)
		{
			organismEvolutionRouteList.Clear();
		}
		organismEvolutionRouteList = null;
	}

	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Count > 5 requires six columns, indexes 0 to 5.
		if (dataArray != null && dataArray.Count > 5)
		{
			var id = UnityUtilty.ConvertData<int>(dataArray[0]);
			// Column 1 is never read. The constructor receives the id from column 0 and then
			// columns 2 to 5 as ints.
			OrganismEvolutionRouteInfo bulletInfo = new OrganismEvolutionRouteInfo(id,
					UnityUtilty.ConvertData<int>(dataArray[2]),
					UnityUtilty.ConvertData<int>(dataArray[3]),
					UnityUtilty.ConvertData<int>(dataArray[4]),
					UnityUtilty.ConvertData<int>(dataArray[5]));

			// A repeated route id makes Add throw.
			organismEvolutionRouteList.Add(id, bulletInfo);
		}
	}

	public OrganismEvolutionRouteInfo GetOrganismEovlutionRouteInfoById(int evolutionRouteId)
	{
		// Null only for an unloaded or empty table. An unknown id goes to the indexer and throws
		// KeyNotFoundException.
		if (organismEvolutionRouteList == null || organismEvolutionRouteList.Count == 0)
		{
			return null;
		}
		return organismEvolutionRouteList[evolutionRouteId];
	}
}

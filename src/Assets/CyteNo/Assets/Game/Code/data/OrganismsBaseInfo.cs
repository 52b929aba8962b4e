/*
 * Holds the fixed description of one organism gene line: identity, classification, price, image,
 * usage strings, growth rates, attack data, starting size and a list of evolution ids. The full
 * constructor sets every value, and the growth rates and size have no public way to be changed
 * afterward. Evolution route records are looked up from the game's organism manager by the stored
 * ids on first request and kept for later calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrganismsBaseInfo
{
	public int BaseId;
	public string Name;
	public int SpeciesId;
	public int AttributeId;
	public int ClassId;
	public int PhotoSynthesisReward;
	public int GridNum;
	public int SellBasePrice;
	public int ImageId;
	public string UseCondition;
	public string UseResult;
	public string GrowRange;
	public int AttackAmount;
	public int AttackType;
	
	/// <summary>
	/// The private setters below have empty bodies, so each growth field is written only by the
	/// full constructor, and assigning through the property inside the class has no effect.
	/// </summary>
	private int baseHpGrow;
	public int BaseHPGrow
	{
		get { return baseHpGrow; }
		private set { }
	}

	private int baseAttackGrow;
	public int BaseAttackGrow
	{
		get { return baseAttackGrow; }
		private set { }
	}

	private int baseMissGrow;
	public int BaseMissGrow
	{
		get { return baseMissGrow; }
		private set { }
	}

	private int basePrecisionGrow;
	public int BasePrecisionGrow
	{
		get { return basePrecisionGrow; }
		private set { }
	}

	private int baseSpeedGrow;
	public int BaseSpeedGrow
	{
		get { return baseSpeedGrow; }
	}

	public BetterList<int> EvolutionsList;

	/// <summary>
	/// Stays null until the first call to GetOrgEvolutionRouteInfoList fills it.
	/// </summary>
	private List<OrganismEvolutionRouteInfo> evolutionRouteInfoList;

	private int orgWidth;  //生物初始宽度
	private int orgHeight; //生物初始长度

	/// <summary>
	/// Leaves every field at its default (zero numbers, null strings and lists), so
	/// GetOrgEvolutionRouteInfoList returns null for such an instance.
	/// </summary>
	public OrganismsBaseInfo()
	{

	}

	public OrganismsBaseInfo(int id, string name, int speciesId, int attributeId, int classId, int photoSynthesisReward, int grid, int sellPrice,
		int imgId, string useCondition, string useResult, string growRange, int baseHPGrow, int baseAttackGrow, int baseMissGrow, int basePrecisionGrow,
		int baseSpeedGrow, int attackAmount, int attackType, BetterList<int> evolutionsList, int width, int height) 
	{
		BaseId = id;
		Name = name;
		SpeciesId = speciesId;
		AttributeId = attributeId;
		ClassId = classId;
		PhotoSynthesisReward = photoSynthesisReward;
		GridNum = grid;
		SellBasePrice = sellPrice;
		ImageId = imgId;
		UseCondition = useCondition;
		UseResult = useResult;
		GrowRange = growRange;
		this.baseAttackGrow = baseAttackGrow;
		this.baseHpGrow = baseHPGrow;
		this.baseMissGrow = baseMissGrow;
		this.basePrecisionGrow = basePrecisionGrow;
		this.baseSpeedGrow = baseSpeedGrow;
		AttackAmount = attackAmount;
		AttackType = attackType;
		EvolutionsList = evolutionsList;
		this.orgWidth = width;
		this.orgHeight = height;
	}

	public List<OrganismEvolutionRouteInfo> GetOrgEvolutionRouteInfoList()
	{
		if (EvolutionsList != null)
		{
			// The lookup runs once, so replacing EvolutionsList afterward does not refresh the
			// cached routes.
			if (evolutionRouteInfoList == null)
			{
				evolutionRouteInfoList = GameManager.GetInstance().OrganismManager.GetOrganismEvolutionRouteListById(EvolutionsList);
			}
			return evolutionRouteInfoList;
		}
		return null;
	}

    /// <summary>
    /// 返回生物初始宽度
    /// </summary>
	public int OrgWidth
	{
		get { return this.orgWidth; }
	}

    /// <summary>
    /// 返回生物初始高度
    /// </summary>
	public int OrgHeight
	{
		get { return this.orgHeight; }
	}
}

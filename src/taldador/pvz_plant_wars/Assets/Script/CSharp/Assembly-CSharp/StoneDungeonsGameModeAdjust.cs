using UnityEngine;

/// <summary>
/// 秘境战斗前选择难度(星级): 加减星数并显示
/// </summary>
public class StoneDungeonsGameModeAdjust : MonoBehaviour
{
	/// <summary>
	/// 星星图标, 按难度显示一至三颗
	/// </summary>
	public GameObject OneStar;
	public GameObject TwoStar;
	public GameObject ThreeStar;

	private HardType storeFuBenHardType = HardType.easy;

	/// <summary>
	/// 调整难度
	/// </summary>
	/// <param name="type">0 增加一星 1 减少一星</param>
	public void ChangeGameMode(int type)
	{
		if (type == 0 && storeFuBenHardType < HardType.Difficulty)
		{
			storeFuBenHardType++;
		}
		else if (type == 1 && storeFuBenHardType > HardType.easy)
		{
			storeFuBenHardType--;
		}
	}

	/// <summary>
	/// 按当前难度显示星星
	/// </summary>
	public void ChangeUI()
	{
		OneStar.SetActive(true);
		TwoStar.SetActive(storeFuBenHardType >= HardType.General);
		ThreeStar.SetActive(storeFuBenHardType == HardType.Difficulty);
	}

	public HardType GetStoreFuBenHardType()
	{
		return storeFuBenHardType;
	}
}

/// <summary>
/// 怪物管理器: 读取怪物信息表(monsters.csv), 按怪物id查询
/// </summary>
public class MonsterManager : ManagerInterface
{
	private MonsterConfig monsterConfig = null;

	public void Initialize()
	{
		if (monsterConfig == null)
		{
			monsterConfig = new MonsterConfig();
		}
		monsterConfig.LoadConfig();
	}

	public void Dispose()
	{
		if (monsterConfig != null)
		{
			monsterConfig.Dispose();
		}
		monsterConfig = null;
	}

	//获取怪物信息
	public MonsterBaseInfo GetMonsterInfoById(int id)
	{
		return monsterConfig.GetMonsterInfoById(id);
	}
}

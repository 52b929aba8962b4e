/// <summary>
/// 世界副本关卡状态(服务器cave_state)
/// </summary>
public enum WorldDungeonsState
{
    Fog = 1,            //未开启  雾
    Gain = 2,           //已获得
    NotGain = 3,        //未获得
    NewDungeon = 4,     //开启了
    FirstPass = 5       //首次通关
}

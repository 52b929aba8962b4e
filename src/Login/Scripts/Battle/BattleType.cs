/// <summary>
/// 战斗类型
/// </summary>
public enum BattleType
{
    None,                   //无
    Myhunt,                 //自己的狩猎场
    Frihunt,                //好友的狩猎场
    Darkhunt,               //黑暗狩猎场
    World,                  //世界副本
    DouJiground,            //斗技场
    SpanServerPreliminary,  //跨服战预赛
    LingDi,                 //领地战
    Bijou,                  //秘境(宝石副本)
    SpanServerFinal,        //跨服战决赛
    Spanserver,             //跨服战
    SpanServerSignUp,       //跨服战报名布阵
    Activity                //活动战斗
}

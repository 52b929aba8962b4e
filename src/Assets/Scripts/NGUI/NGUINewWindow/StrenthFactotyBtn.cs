/// <summary>
/// 强化工厂中发出请求的按钮,请求返回后按它刷新界面
/// </summary>
public enum StrenthFactotyBtn
{
    evolveBtn1,
    evolveBtn2,
    oneKeyCost1,
    oneKeyCost2,
    oneKeyBtn1,
    oneKeyBtn2,
    plantAddHp,
    qualityAdd,
    grouthAdd,
    learnSkill,
    removeSkill,
    attrStrenth,
    exchangeTool1,
    exchangeTool2,
    plantcompoundButton
}

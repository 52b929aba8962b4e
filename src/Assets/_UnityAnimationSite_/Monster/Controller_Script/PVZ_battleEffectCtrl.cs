/// <summary>
/// 生物身上的战斗特效节点(由生物预制体挂载)
/// </summary>
public class PVZ_battleEffectCtrl : pvz_monobase
{
}

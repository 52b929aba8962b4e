/// <summary>
/// 植物详情的属性页: 生命、攻击、精准、闪避、速度(同PVZ_buttonEvolve_1Tips的属性部分)
/// </summary>
public class PlantAttibuteInit : pvz_monobase
{
    public BigNumController hpNum;
    public BigNumController attackNum;
    public BigNumController precisionNum;
    public BigNumController missNum;
    public BigNumController speedNum;

    public void Init(OrganismsInfo org)
    {
        hpNum.InitUI(org.Hp, org.HpMax);
        attackNum.InitUI(org.Attack);
        precisionNum.InitUI(org.Precision);
        missNum.InitUI(org.Miss);
        speedNum.InitUI(org.Speed);
    }
}

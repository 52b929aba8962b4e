/*
 * Plain record for one mystery store config entry: the store goods ID, the item it sells, the
 * currency type and the price.
 */
using UnityEngine;
#region 商城数据类完成
public class MysteryShopConfigData// 商店的数据类型
{
    public int GoodsId;//第几个商城的商品ID
    public int Pid;//商品的ID（药草的ID）
    public int MoneyType;//花费的钱的种类
    public int Price;//花费的钱数

    public MysteryShopConfigData(int id, int pid, int type, int price)
    {
        GoodsId = id;
        Pid = pid;
        this.MoneyType = type;
        Price = price;
    }
}
#endregion

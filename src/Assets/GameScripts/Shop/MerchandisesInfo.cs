/*
 * Holds one configured shop item: its id, goods type, type id, price, payment type, cost tool and
 * discount. Only the seven-argument constructor sets any field; Id and Type declare private
 * setters with empty bodies, and the other properties only have getters.
 */
using System;

/**
 * 商品类
 */
public class MerchandisesInfo
{
    private int id; //商品ID

    private int costToolId;

    private int type; //商品类型：0营养剂型，1生物道具型
    private int pid; //商品类型id
    private int buyPrice; //购买价格

    private int buyType; //购买方式：1游戏币（金炮），2功勋，3金杯，4点券，5金元，6金券，7礼券

    /// <summary>
    /// For example, a 0.85 discount is stored and sent as 850.
    /// </summary>
    private int discount; //折扣:用*1000的整数参与数据计算和传输

    public MerchandisesInfo() { }

    /**
     * @param id 商品id
     * @param type 商品类型：0营养剂型，1生物道具型
     * @param pid 商品类型id
     * @param price 价格
     * @param buyType 购买方式：1游戏币（金炮），2功勋，3金杯，4点券，5金元，6银元，7竞技场荣誉，8团队荣誉
     */
    public MerchandisesInfo(int id, int type, int pid, int price, int buyType,int costToolId, int discount) {

        this.id = id;
        this.type = type;
        this.pid = pid;
        this.buyPrice = price;
        this.buyType = buyType;
        this.costToolId = costToolId;
        this.discount = discount;
    }

    public int Id
    {
        get { return id; }
        private set { }
    }

    public int CostToolId
    {
        get { return costToolId;}
    }

    public int Type
    {
        get { return type; }
        private set { }
    }

    public int Pid
    {
        get { return pid; }
    }

    public int BuyPrice
    {
        get { return buyPrice; }
    }

    public int BuyType
    {
        get { return buyType; }
    }

    public int Discount
    {
        get { return discount; }
    }
}

/*
 * Holds one tool's exchange data: the tool id and a list of ExchangeList entries, each with a
 * merchandise id, a second id and an amount. Both classes take their values in the constructor and
 * expose them through getter-only properties.
 */
using System.Collections.Generic;
public class ToolExchangeInfo
{
    private int id;//道具ID
    private List<ExchangeList> exchangeToolList;//兑换道具集合

    public ToolExchangeInfo()
    { }

    public ToolExchangeInfo(int toolId, List<ExchangeList> exchangeToolList)
    {
        id = toolId;
        // The list is stored by reference, so later changes the caller makes to it show through
        // ExchangeToolList.
        this.exchangeToolList = exchangeToolList;
    }

    public int Id
    {
        get { return id; }
    }
    public List<ExchangeList> ExchangeToolList
    {
        get { return exchangeToolList; }
    }

    /// <summary>
    /// 兑换道具
    /// </summary>
    public class ExchangeList
    {
        private int merchandiseId;//要兑换的商品ID
        private int pid;//如果是价格类型ID 那id表示价格的ID
        private int exchangeAmount;

        public ExchangeList()
        { }

        public ExchangeList(int merchandiseId, int pid, int exchangeAmount)
        {
            this.merchandiseId = merchandiseId;
            this.pid = pid;
            this.exchangeAmount = exchangeAmount;
        }

        public int MerchandiseId
        {
            get { return merchandiseId; }
        }
        public int Pid
        {
            get { return pid; }
        }
        public int ExchangeAmount
        {
            get { return exchangeAmount; }
        }

    }
}

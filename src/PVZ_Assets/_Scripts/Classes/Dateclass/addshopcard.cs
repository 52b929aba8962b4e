/*
 * A shop card button that holds one goods entry: clicking it opens the purchase popup for that
 * entry, and GetCurrencyType maps the entry's buy type to a currency sprite name.
 */
using System.Timers;



using UnityEngine;



public class AddShopCard : NGUI_buttonBase

{

    public UILabel m_CardName;
    public UITexture m_Cards;
    public UILabel m_CardMoney;

    public UILabel m_CardDescribe;
    public UISprite m_New;
	
	//vip卡片的页数
	public int num = 0;
	
	//商店的相关信息
	public MyShopGoodsData eachShop;
	
	public UISprite m_currencyType;
	
	private MerchandisesInfo goodsInfo;
	
	public override void DoClickEvent()
    {
        base.DoClickEvent();
		
		GameManager.GetInstance().AudioManager.AddSound("button_normal");
        GameObject gengxin = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_WindowPopup");
        // shop is set before initbuyInfo because that method calls shop.GetCurrencyType.
        gengxin.GetComponent<ShopBuyGoodsWindow>().shop = this;
		gengxin.GetComponent<ShopBuyGoodsWindow>().initbuyInfo(this.eachShop);
    }
	
	
	
	public string GetCurrencyType(MyShopGoodsData eachShop)
	{
		// Returns null when no currency sprite is assigned or the buy type matches no case;
		// GoldRoll, VIP, Hot and Else all share the Money sprite.
		if(m_currencyType != null)
		{
			switch(eachShop.MyMerchandisesInfo.BuyType)
			{
				case (int)ShopBuyType.GoldCoin:
					return "Gold";
					
				case (int)ShopBuyType.GiftToken:
					return "GiftTicket";
					
				case (int)ShopBuyType.GoldRoll:
					return "Money";
					
				case (int)ShopBuyType.VIP:
					return "Money";
					
				case (int)ShopBuyType.Honor:
					return "Honor1";
					
				case (int)ShopBuyType.Hot:
					return "Money";
					
				case (int)ShopBuyType.Else:
					return "Money";
					
				case (int)ShopBuyType.Exploit:
					return "ExploitIcon";
					
			}
		}
		
		return null;
	}
}

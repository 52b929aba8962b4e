/*
 * Fills one shop card per created button. CreateButton takes the card component from the page's
 * child at buttonIndex, then dispatches on the shop control's selected buy-type tab and goods-type
 * tab. SetGoodsBtnInfo2 fetches the matching goods list from ShopManager, picks the entry at index
 * and writes its name, icon, price, description, new flag and currency sprite onto the card.
 * Entries whose Type is 5 are looked up through OrganismManager; every other Type goes through
 * ToolManager.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using UnityEngine;

public class ShopContent : NGUI_contentBase1
{
    ShopWindowControl shopControl;
    public AddShopCard m_goodsCard;

	//绑定按钮
	public override void initAllButton(GameObject each)
	{
		base.initAllButton(each);
	}

	public override void CreateButton (int index, GameObject page, int buttonIndex)
	{
		base.CreateButton (index, page, buttonIndex);
        // The control is fetched again on every call; without it the card gets only its page
        // number and no goods data.
        shopControl = (ShopWindowControl)GameManager.GetInstance().UIControlManager.GetControl<ShopWindowControl>();
        GameObject buttonObject = page.transform.GetChild(buttonIndex).gameObject;
        m_goodsCard = buttonObject.GetComponent<AddShopCard>();

        // Integer division: indices 0 to 3 give 0, and index 9 gives 2.
        m_goodsCard.num = index/4;
        if (shopControl == null)
            return;
        // Only the seven listed buy types fill the card; any other tab value leaves it empty.
        switch (shopControl.currentShowBtn)
        {
            case ShopBuyType.Hot:
                SetGoodsBtnInfo1(shopControl, ShopBuyType.Hot, index); break;
            case ShopBuyType.VIP:
                SetGoodsBtnInfo1(shopControl, ShopBuyType.VIP, index); break;
            case ShopBuyType.GoldRoll:
                SetGoodsBtnInfo1(shopControl, ShopBuyType.GoldRoll, index); break;
            case ShopBuyType.GoldCoin:
                SetGoodsBtnInfo1(shopControl, ShopBuyType.GoldCoin, index); break;
            case ShopBuyType.GiftToken:
                SetGoodsBtnInfo1(shopControl, ShopBuyType.GiftToken, index); break;
			case ShopBuyType.Honor:
				SetGoodsBtnInfo1(shopControl, ShopBuyType.Honor, index); break;
			case ShopBuyType.Exploit:
				SetGoodsBtnInfo1(shopControl, ShopBuyType.Exploit, index); break;
		}
	}

	#region

	public void SetGoodsBtnInfo1(ShopWindowControl shopControl, ShopBuyType buyType, int index)
	{
		// Passes the matched goods-type tab through: All lists everything for the buy type, while
		// the other five also filter by goods type.
		switch (shopControl.currentShowBtn2)
		{
			case ShopGoodsType.All: SetGoodsBtnInfo2(buyType, ShopGoodsType.All, index); break;
			case ShopGoodsType.GiftBag: SetGoodsBtnInfo2(buyType, ShopGoodsType.GiftBag, index); break;
			case ShopGoodsType.Materia: SetGoodsBtnInfo2(buyType, ShopGoodsType.Materia, index); break;
			case ShopGoodsType.Books: SetGoodsBtnInfo2(buyType, ShopGoodsType.Books, index); break;
			case ShopGoodsType.Gem: SetGoodsBtnInfo2(buyType, ShopGoodsType.Gem, index); break;
			case ShopGoodsType.Plant: SetGoodsBtnInfo2(buyType, ShopGoodsType.Plant, index); break;
		}
	}

	public void SetGoodsBtnInfo2(ShopBuyType buyType, ShopGoodsType GoodsType, int index)
	{ 
        List<MyShopGoodsData> temp = null;
		if (GoodsType == ShopGoodsType.All) {
			temp = GameManager.GetInstance().ShopManager.GetMerchandiseInfoByBuyType (buyType);
		} else {
			temp = GameManager.GetInstance().ShopManager.GetMerchandiseInfoByGoodsType (buyType,GoodsType);
		}
		// A null list leaves the card untouched; index selects the entry, so it must be within the
		// list's range.
		if(temp == null)return;
		m_goodsCard.eachShop = temp[index];//得到每张商店的信息
		if (temp != null)
        {
            m_goodsCard.m_CardName.text = GetGoodsName(m_goodsCard.eachShop);
			m_goodsCard.m_Cards.mainTexture = GetGoodsIcon (m_goodsCard.eachShop);
            m_goodsCard.m_CardMoney.text = GetGoodsMoney(m_goodsCard.eachShop).ToString();
            m_goodsCard.m_CardDescribe.text = GetGoodsDescribe(m_goodsCard.eachShop);
			m_goodsCard.m_New.gameObject.SetActive(m_goodsCard.eachShop.IsNew);

			// The sprite name comes from AddShopCard.GetCurrencyType, which can return null.
			m_goodsCard.m_currencyType.spriteName = m_goodsCard.GetCurrencyType(m_goodsCard.eachShop);
		}
	}

	private string GetGoodsDescribe(MyShopGoodsData goodsInfo)
	{
		switch (goodsInfo.MyMerchandisesInfo.Type) {
		case 5:
			return GameManager.GetInstance ().OrganismManager.GetOrganismBaseInfoById (goodsInfo.MyMerchandisesInfo.Pid).UseCondition; 
		default:
			return GameManager.GetInstance ().ToolManager.GetToolInfoByID (goodsInfo.MyMerchandisesInfo.Pid).ToolUseCondition; 
		}
		
	}
	
	private string GetGoodsName(MyShopGoodsData goodsInfo)
	{
		switch (goodsInfo.MyMerchandisesInfo.Type) {
		case 5:
			return GameManager.GetInstance ().OrganismManager.GetOrganismBaseInfoById (goodsInfo.MyMerchandisesInfo.Pid).Name; 
		default:
			return GameManager.GetInstance ().ToolManager.GetToolInfoByID (goodsInfo.MyMerchandisesInfo.Pid).ToolName; 
		}
	}
	
	private int GetGoodsMoney(MyShopGoodsData goodsInfo)
	{
		switch (goodsInfo.MyMerchandisesInfo.Type) {
		case 5:
			// Both branches return BuyPrice, so the price does not depend on Type.
			return goodsInfo.MyMerchandisesInfo.BuyPrice; 
		default:
			return goodsInfo.MyMerchandisesInfo.BuyPrice; 
		}
	}


	private Texture2D GetGoodsIcon (MyShopGoodsData goodsInfo) {
		if (goodsInfo.MyMerchandisesInfo.Type != 5) {//如果是道具的话
			// The icon scale is set here as a side effect: 80×80 for tools and 70×85 for Type 5,
			// matching the popup's icon sizes.
			m_goodsCard.m_Cards.transform.localScale = new Vector2(80,80);
			return GameManager.GetInstance().ToolManager.GetIconByToolID(goodsInfo.MyMerchandisesInfo.Pid);
		}else {//如果是花朵的话
			m_goodsCard.m_Cards.transform.localScale = new Vector2(70,85);
			return GameManager.GetInstance().OrganismManager.GetOrginsmIcon(goodsInfo.MyMerchandisesInfo.Pid);
		}
	}
	#endregion
}

/*
 * Shows the details of one shop entry and runs its purchase. initbuyInfo stores the entry and
 * fills the labels, icon and currency sprite, using the caller's AddShopCard for the sprite name.
 * On Btn_Buy, the entry's buy type is mapped to a money type, and the player's balance is divided
 * by the price to get how many units are affordable. An OptionDialogWindow then lets the player
 * choose a count up to the lesser of that number and the stock. Confirming sends the purchase to
 * ShopManager; on success the goods go to the warehouse, and the stock and balance are reduced
 * locally.
 */
using UnityEngine;
using System;
using LitJson;

public class ShopBuyGoodsWindow : NGUI_windowBase {

	public UILabel m_goodsName;             //  物品的名字
	
	public UILabel m_goodsType;         //  物品的类型
	
	public UILabel m_goodsPrice;        //价格
	
	public UILabel m_goodsDescribeTop;  //顶上的小描述
	
	public UILabel m_goodsDescribe;     //文本的描述
	
	public UITexture m_goodsIcon;      //物品的头像
	
	public UISprite m_currencyType;

	/// <summary>
	/// Set by AddShopCard.DoClickEvent before initbuyInfo, and used only for its GetCurrencyType.
	/// </summary>
	public AddShopCard shop;
	
	private MyShopGoodsData goodsInfo;
	
	/// <summary>
	/// Price and cap saved by ShopBuyGoods for the dialog and the confirm callback.
	/// </summary>
	private int goodsPrice;
	private int m_GoodsMaxNum;

	private OptionDialogWindow optionWindow;
	public UILabel sellOut;
	
	private Texture2D goodsIcon;

	private MerchandisesInfo merchandisesInfo;
	public UILabel m_goodsSurPlus;//剩余个数
	
	/// <summary>
	/// 初始化物品详细的信息
	/// </summary>
	public void initbuyInfo(MyShopGoodsData goodsInfo)
	{
		// Stored first because GetToolsInfo, the buy button and the purchase callbacks all read
		// this field.
		this.goodsInfo = goodsInfo;
		// Types 1 to 4 differ only in the language key for the type label; Type 5 is shown from
		// organism data; any other Type leaves the labels as they were.
		switch (goodsInfo.MyMerchandisesInfo.Type) {
		case 1:
			GetToolsInfo ("@windowStore001");
			break;
		case 2:
			GetToolsInfo ("@windowStore002");
			break;
		case 3:
			GetToolsInfo ("@windowStore003");
			break;
		case 4:
			GetToolsInfo ("@windowStore004");
			break;
		case 5:
			OrganismsBaseInfo baseinfo =  GameManager.GetInstance ().OrganismManager.GetOrganismBaseInfoById (goodsInfo.MyMerchandisesInfo.Pid);
			goodsIcon = GameManager.GetInstance ().OrganismManager.GetOrginsmIcon (goodsInfo.MyMerchandisesInfo.Pid);
			m_goodsName.text = baseinfo.Name;
			m_goodsType.text =  GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@windowStore005");
			m_goodsPrice.text = goodsInfo.MyMerchandisesInfo.BuyPrice.ToString ();
			m_goodsDescribeTop.text = baseinfo.GrowRange;
			m_goodsDescribe.text = baseinfo.UseResult;
			m_goodsIcon.transform.localScale = new Vector2 (70, 85);
			m_goodsIcon.mainTexture = goodsIcon;
			m_currencyType.spriteName = shop.GetCurrencyType (goodsInfo);
			m_goodsSurPlus.text = goodsInfo.count.ToString ();
			// A stock of zero or less shows the sold-out text, but the details are still filled;
			// Btn_Buy checks the stock again.
			if (goodsInfo.count <= 0) {
				sellOut.text = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@ShopGoodsNotEnough2");
			}
			break;
			

		}

	}
	
	
	//统一道具的处理方式
	public void GetToolsInfo(string toolsType)
	{
	//在前端显示ID为goodsInfo.MyMerchandisesInfo.Pid的道具
		ToolInfo toolInfo = GameManager.GetInstance ().ToolManager.GetToolInfoByID (goodsInfo.MyMerchandisesInfo.Pid);
		goodsIcon = GameManager.GetInstance ().ToolManager.GetIconByToolID (goodsInfo.MyMerchandisesInfo.Pid);
		m_goodsName.text = toolInfo.ToolName;
		m_goodsType.text =  GameManager.GetInstance ().LanguageManager.GetLanguageByName (toolsType);
		m_goodsPrice.text = goodsInfo.MyMerchandisesInfo.BuyPrice.ToString ();
		m_goodsDescribeTop.text = toolInfo.ToolUseResult;
		m_goodsDescribe.text = toolInfo.ToolDescribe;
		// Tool icons use 80×80 while Type 5 uses 70×85, the same sizes ShopContent sets on the
		// card.
		m_goodsIcon.transform.localScale = new Vector2 (80, 80);
		m_goodsIcon.mainTexture = goodsIcon;
		m_goodsSurPlus.text = goodsInfo.count.ToString ();
		m_currencyType.spriteName = shop.GetCurrencyType (goodsInfo);
		if (goodsInfo.count <= 0) {
			sellOut.text = GameManager.GetInstance ().LanguageManager.GetLanguageByName ("@ShopGoodsNotEnough2");
		}
	}
	
	public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        switch (button.name)
        {
            case "Btn_Cancel":
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
                // Destroys the window instead of only hiding it.
                DestroyWhenClose = true;
                HideWindow(DestroyWhenClose);
                break;
            case "Btn_Buy":
				// When out of stock, plays the sound, shows the banner and stops before any money
				// check.
				if(goodsInfo.count <= 0)
				{
					GameManager.GetInstance().AudioManager.AddSound("button_normal");
					string errorMsg = GameManager.GetInstance().LanguageManager.GetLanguageByName("@ShopGoodsNotEnough1");
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorMsg);
					
					break;
				}
				
				GameManager.GetInstance().AudioManager.AddSound("button_normal");
				BuyGoods(GetMoneyType());
				break;
        }    
    }
	
	
	/// <summary>
	/// 购买商品
	/// </summary>
	/// <param name="m_moneyType">M_money type.</param>
	void BuyGoods(MoneyType m_moneyType)
	{
		Debug.LogError ("before buy your rmb = " + GameManager.GetInstance().PlayerManager.playerInfo.RMB_count + "  "+m_currencyType );
		int myRMBCount = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count;
		int myGoldCount = (int)GameManager.GetInstance().PlayerManager.playerInfo.gold_count;
		int myGiftTicketCount = GameManager.GetInstance().PlayerManager.playerInfo.liquan;
		int myHonorCount = GameManager.GetInstance().PlayerManager.playerInfo.honour;
		int goodsPrice = goodsInfo.MyMerchandisesInfo.BuyPrice;
		
		switch (m_moneyType) {
		case MoneyType.GoldRoll:
			// Affordable units come from integer division: a balance of 250 at price 100 gives 2,
			// while 99 gives 0, which leads to the not-enough notice.
			int canBuyRMBCount = myRMBCount / goodsPrice;
			Debug.LogError("MyRMBCount:::"+myRMBCount+"====GoodsPrice:::"+goodsPrice+"=====canBuyRMBCount:::"+canBuyRMBCount);
			ShopBuyGoods(canBuyRMBCount, m_moneyType);
			break;
		case MoneyType.GoldCoin:
			int canBuyGoldCount = myGoldCount/goodsPrice;
			Debug.LogError("MyGoldCount:::"+myGoldCount+"====GoodsPrice:::"+goodsPrice+"=====canBuyRMBCount:::"+canBuyGoldCount);
			ShopBuyGoods(canBuyGoldCount, m_moneyType);
			break;
		case MoneyType.GiftToken:
			int canBuyTiftTicket = myGiftTicketCount /goodsPrice;
			Debug.LogError("MyGiftTicketCount:::"+myGiftTicketCount+"====GoodsPrice:::"+goodsPrice+"=====canBuyRMBCount:::"+canBuyTiftTicket);
			ShopBuyGoods(canBuyTiftTicket, m_moneyType);
			break;
		case MoneyType.Honor:
			int canBuyHnour = myHonorCount/goodsPrice;
			Debug.LogError("MyHonorCount:::"+myHonorCount+"====GoodsPrice:::"+goodsPrice+"=====canBuyRMBCount:::"+canBuyHnour);
			ShopBuyGoods(canBuyHnour, m_moneyType);
			break;
		case MoneyType.Exploit:
			// Exploit is read straight from playerInfo and divided the same way.
			int myExploit = GameManager.GetInstance().PlayerManager.playerInfo.exploit/goodsPrice;
			ShopBuyGoods(myExploit, m_moneyType);
			break;
		}
	}
	
	
	public void ShopBuyGoods(int canBuyGoodsCount, MoneyType m_moneyType)
	{
		if(canBuyGoodsCount > 0)
		{
			// The window is closed with HideWindow(true) before the dialog opens; the callbacks
			// below still read this instance's fields.
			this.HideWindow(true);

			m_GoodsMaxNum = canBuyGoodsCount;
			optionWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");
			
			goodsPrice = goodsInfo.MyMerchandisesInfo.BuyPrice;
			// Caps the count at the stock: if 5 are affordable and 3 are left, the maximum is 3.
			if(canBuyGoodsCount > goodsInfo.count)
			{
				m_GoodsMaxNum = goodsInfo.count;
			}
			
			// The dialog gets the name, the cap, the money type, the unit price and the icon; the
			// count it passes to OnClickSureEvent is the amount to buy.
			optionWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying, m_goodsName.text, m_GoodsMaxNum, 1, 1, m_moneyType, goodsPrice, goodsIcon);
			optionWindow.OnClickSureEvent += (count) => 
			{
			
				// Only the second callback changes local state; the first just shows the server's
				// exception message when it is non-empty.
				GameManager.GetInstance().ShopManager.BuyGoodsById(goodsInfo.MyMerchandisesInfo.Id, count, 
				                                                  (obj)=>{  //--有异常
			                ShopBuyGoodsResultNetData resultNetData = obj as ShopBuyGoodsResultNetData;
							if(resultNetData != null && resultNetData.exception != null)
							{
								if(!string.IsNullOrEmpty(resultNetData.exception.message))
									GameManager.GetInstance().NGUIManager.CreateErrorBanner(resultNetData.exception.message);
								return;
							}
						
				}
						, (obj)=>{ //  --没有异常
							ShopBuyGoodsResultNetData resultNetData = obj as ShopBuyGoodsResultNetData;
							// When orgList is present, each entry becomes an OrganismsInfo for the
							// bought Pid; otherwise count units of the tool are added. The stock
							// drops by count either way.
							if( resultNetData.orgList != null)
							{
								foreach (var item in resultNetData.orgList) {
									OrganismsInfo organismInfo = new OrganismsInfo (item,goodsInfo.MyMerchandisesInfo.Pid);
									GameManager.GetInstance ().WareHouseManager.AddOrgansim (organismInfo);
								}
								goodsInfo.count -= count;
							}else{
								GameManager.GetInstance().WareHouseManager.AddTool(goodsInfo.MyMerchandisesInfo.Pid,count);						
								goodsInfo.count -= count;
								Debug.Log("已经将道具添加到本地仓库!");
							}
							string errorMsg = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Store_BuyScuess");
							GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorMsg);
							// Reduces the balance locally by unit price times count (3 at 100
							// takes 300), then refreshes the wealth display of the ShopWindow, if
							// one is open.
							RemoveMoneyByMoneyType(m_moneyType,goodsPrice*count);
							
							ShopWindow shopWindow = (ShopWindow)GameManager.GetInstance().NGUIManager.GetWindowByType<ShopWindow>();
							if(shopWindow != null)
							{
								shopWindow.initWealthData();
							}
						});
				
			};
		}
		else
		{
			GiveNotice(m_moneyType);
		}
	}
	
	
	/// <summary>
	/// 处理当前货币类型
	/// </summary>
	/// <param name="moneyType">Money type.</param>
	private void RemoveMoneyByMoneyType(MoneyType moneyType, int moneyCount)
	{
		// Only playerInfo is changed here; money types other than these five are left untouched.
		switch(moneyType)
		{
			case MoneyType.GoldRoll:
				GameManager.GetInstance().PlayerManager.playerInfo.RMB_count-= moneyCount;
				break;
			case MoneyType.GoldCoin:
				GameManager.GetInstance().PlayerManager.playerInfo.gold_count -= moneyCount;
				break;
			case MoneyType.GiftToken:
				GameManager.GetInstance().PlayerManager.playerInfo.liquan -= moneyCount;
				break;
			case MoneyType.Honor:
				GameManager.GetInstance().PlayerManager.playerInfo.honour -= moneyCount;
				break;
			case MoneyType.Exploit:
				GameManager.GetInstance().PlayerManager.playerInfo.exploit -= moneyCount;
				break;
		}
	}
	
	/// <summary>
	/// 提醒用户当前钱不够
	/// </summary>
	/// <param name="m_moneyType">M_money type.</param>
	private void GiveNotice(MoneyType m_moneyType)
	{
		// Shown when fewer than one unit is affordable, with one message key per money type.
		switch(m_moneyType)
		{
				case MoneyType.GoldRoll:
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window154"));
					break;
				case MoneyType.GoldCoin:
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window072"));
					break;
				case MoneyType.GiftToken:
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window073"));
					break;
				case MoneyType.Honor:
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@window131"));
					break;
				case MoneyType.Exploit:
					GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@exploitNotEnough"));
					break;
		}
	}
	
	/// <summary>
	/// 获取当前物品应该购买的货币类型
	/// </summary>
	/// <returns>The money type.</returns>
	private MoneyType GetMoneyType()
	{
		// GoldRoll, VIP, Hot and Else all pay with GoldRoll, matching the shared Money sprite in
		// GetCurrencyType; any unlisted buy type falls through to Exploit.
		switch(goodsInfo.MyMerchandisesInfo.BuyType)
		{
				case (int)ShopBuyType.GoldCoin:
					return  MoneyType.GoldCoin;
					
				case (int)ShopBuyType.GiftToken:
					return MoneyType.GiftToken;
					
				case (int)ShopBuyType.GoldRoll:
				case (int)ShopBuyType.VIP:
				case (int)ShopBuyType.Hot:
				case (int)ShopBuyType.Else:
					return MoneyType.GoldRoll;
				case (int)ShopBuyType.Honor:
					return MoneyType.Honor;
				default:
				return  MoneyType.Exploit;
		}
	}
	
	
}

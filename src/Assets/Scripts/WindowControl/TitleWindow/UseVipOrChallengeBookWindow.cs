/*
 * Offers two items in one of two sets, VIP cards 499 and 500 or challenge books 6 and 7, and shows
 * how many of each the warehouse holds. Clicking an item with stock opens an OptionDialogWindow to
 * use some. With no stock, the dialog offers a purchase priced in RMB_count instead. Confirmed
 * actions go to WareHouseManager or PlayerManager, and their callbacks write the result into
 * playerInfo, fire the success hooks, show a banner and close the window. InitWindow must run
 * before a click, since useToolType picks the item ids.
 */
using UnityEngine;
using System;

public class UseVipOrChallengeBookWindow : NGUI_windowBase
{
    public UILabel DescribeLabel;

    public UILabel LeftItemLabel;
    public UILabel RightItemLabel;

    public UILabel LeftItemAcount;
    public UILabel RightItemAcount;

    public UITexture LeftTexture;
    public UITexture RightTexture;

    /// <summary>
    /// Set by InitWindow and read later by the click handler and the dialog callbacks to pick tool
    /// ids, prices and how results are applied.
    /// </summary>
    private UseToolType useToolType;

    public System.Action OnUseVipOrChallengeBookWindowCloseEvent;

    /// <summary>
    /// Success hooks. The VIP hook takes no argument; the book hook gets the number of challenges
    /// added, so two of tool 7 report 10.
    /// </summary>
    public System.Action OnUseVipCardSuess;
    public System.Action<AddVipTimeNetData> OnUseVipCardFail;

    public System.Action<int> OnUseChallengeBookScuess;
    public System.Action<int> OnUseChallengeBookFail;

    /// <summary>
    /// Fills the text, icons and held counts for both items; other tool types leave the labels and
    /// ids unchanged. It runs again after a use to refresh the counts.
    /// </summary>
    public void InitWindow(UseToolType useToolType)
    {
        SetWindowCollider();
        this.useToolType = useToolType;
        // Ids stay 0 for unlisted types, so the warehouse lookups below then ask for tool 0.
        int leftId = 0, rightId = 0;
        switch (useToolType)
        {
            case UseToolType.UseVipCard:
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseVipCardDes");

                LeftItemLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseVipMouth");
                RightItemLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseVipQuarter");

                LeftTexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(499);
                RightTexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(500);

                leftId = 499;
                rightId = 500;

                break;
            case UseToolType.UseChallengeBook:
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseChallengeBookDes");

                LeftItemLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseChallengeBookNormal");
                RightItemLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseChallengeBookHighLevel");

                LeftTexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(6);
                RightTexture.mainTexture = GameManager.GetInstance().ToolManager.GetIconByToolID(7);
                leftId = 6;
                rightId = 7;
                break;
            default:
                break;
        }

        // A tool the warehouse does not hold shows "0" rather than being left blank.
        MyToolInfo mytoolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(leftId);

        if (mytoolInfo != null)
        {
            LeftItemAcount.text = mytoolInfo.ToolAmount.ToString();
        }
        else
        {
            LeftItemAcount.text = "0";
        }

        mytoolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(rightId);

        if (mytoolInfo != null)
        {
            RightItemAcount.text = mytoolInfo.ToolAmount.ToString();
        }
        else
        {
            RightItemAcount.text = "0";
        }
    }

    /// <summary>
    /// Picks between using held stock and buying with RMB_count. The price argument is used only in
    /// the buy branch, and the challenge-book buy replaces it with 10.
    /// </summary>
    private void OpenOptionDialogWin(MyToolInfo mytoolInfo, int price)
    {
        string goodName = mytoolInfo.GetToolInfo().ToolName;
        Texture2D goodicon = GameManager.GetInstance().ToolManager.GetIconByImgID(mytoolInfo.GetToolInfo().ToolImgId);

        OptionDialogWindow optionDialogWindow = null;

        // With stock, the dialog range runs from 1 up to the held amount, priced at 0.
        if (mytoolInfo.ToolAmount > 0)
        {
            optionDialogWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");

            optionDialogWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForUsing, goodName, mytoolInfo.ToolAmount, 1, 1, MoneyType.GoldRoll, 0, goodicon);

            optionDialogWindow.OnClickSureEvent = (int value) =>
            {
                // All result handling is in the second callback passed to UseToolInWareHouse; the
                // first does nothing.
                GameManager.GetInstance().WareHouseManager.UseToolInWareHouse(mytoolInfo.ToolId, value, (obj) => { }, (obj) =>
                    {
                        AddVipTimeNetData result = obj as AddVipTimeNetData;
                            if (result != null)
                            {
                                Debug.LogError("============useOfToolResult============>>>>" + result.result);
                                // The VIP result fields replace the local VIP state and set vaward
                                // to 1. The banner length comes from FromatTimeStr with the used
                                // count.
                                if (useToolType == UseToolType.UseVipCard)
                                {
                                    GameManager.GetInstance().PlayerManager.playerInfo.VIP_exp = result.vip_exp;
                                    GameManager.GetInstance().PlayerManager.playerInfo.VIP_level = result.vip_level;
                                    GameManager.GetInstance().PlayerManager.playerInfo.VIP_upexp = result.vip_upexp;
                                    GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime = result.vip_etime;
                                    GameManager.GetInstance().PlayerManager.playerInfo.vaward = 1;
                                    if (OnUseVipCardSuess != null)
                                    {
                                        OnUseVipCardSuess();
                                    }
                                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@VipTime_BuyScuess", FromatTimeStr(value, mytoolInfo.ToolId), null, null, null, null));
                                }
                                else
                                {
                                    // Book results raise hunt_count: each tool 6 adds 1 and each
                                    // tool 7 adds 5, so using 3 of tool 7 adds 15.
                                    if (mytoolInfo.ToolId == 6)
                                    {
                                        GameManager.GetInstance().PlayerManager.playerInfo.hunt_count += value;
                                        if (OnUseChallengeBookScuess != null)
                                        {
                                            OnUseChallengeBookScuess(value);
                                        }
                                    }
                                    else if (mytoolInfo.ToolId == 7)
                                    {
                                        GameManager.GetInstance().PlayerManager.playerInfo.hunt_count += value * 5;
                                        if (OnUseChallengeBookScuess != null)
                                        {
                                            OnUseChallengeBookScuess(value * 5);
                                        }
                                    }
                                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChallengTimes_BuyScuess"));
                                }
                            }

                            // Runs even when the result does not cast to AddVipTimeNetData. The
                            // local stock is lowered by the used amount, the counts are redrawn
                            // and the window closes.
                            GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(mytoolInfo.ToolId, value);
                            InitWindow(useToolType);
                            HideWindow(true);

                        });
            };
        }
        else
        {
            // Without stock, the dialog maximum is how many the player can afford.
            int leftCountCanBuy = 0;
            if (useToolType == UseToolType.UseChallengeBook)
            {
                // Challenge books are sold as single challenges at 10 each, capped at 100. With
                // RMB_count 345 the limit is 34.
                price = 10;
                goodName = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_ChallengeTimes");
                leftCountCanBuy = 100;

                int buy_max_count = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count / 10;
                if (buy_max_count < leftCountCanBuy)
                {
                    leftCountCanBuy = buy_max_count;
                }

            }
            else if (useToolType == UseToolType.UseVipCard)
            {
                // VIP cards divide by the item price, so 400 with price 158 gives 2. The dialog
                // below still fixes the VIP quantity at 1.
                leftCountCanBuy = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count / price;
            }

            // If the player cannot afford even one, an error banner for the item type is shown and
            // no dialog opens.
            if (leftCountCanBuy <= 0)
            {
                string errorString = null;
                if (useToolType == UseToolType.UseVipCard)
                {
                    errorString = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseVipWithOutMoney");
                }
                else
                {
                    errorString = GameManager.GetInstance().LanguageManager.GetLanguageByName("@UseChallengeBookWithOutMoney");
                }

                GameManager.GetInstance().NGUIManager.CreateErrorBanner(errorString);
                return;
            }

            optionDialogWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");

            if (useToolType == UseToolType.UseVipCard)
            {
                optionDialogWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuyingAndUsing, goodName, 1, 1, 1, MoneyType.GoldRoll, price, goodicon);
            }
            else
            {
                optionDialogWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying, goodName, leftCountCanBuy, 1, 1, MoneyType.GoldRoll, price, goodicon);
            }

            // count and price are captured here, so the callbacks below charge the dialog's count
            // at the price fixed above.
            optionDialogWindow.OnClickSureEvent = (int count) =>
            {
                switch (useToolType)
                {
                    case UseToolType.UseChallengeBook:
                        // Bought challenges are always booked to the hunting count, one per unit,
                        // whichever book was clicked. Three units cost 30 and add 3.
                        GameManager.GetInstance().PlayerManager.BuyChallengeTimes(ChallengeTimesType.HuntingGrounds, count, (obj) =>
                        {
                            GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= count * price;
                            GameManager.GetInstance().PlayerManager.playerInfo.hunt_count += count;
                            HideWindow(true);
                        }, (obj) =>
                        {
                        });
                        break;
                    case UseToolType.UseVipCard:
                        // As with use, only the second callback passed to BuyAndUseVipCard holds
                        // the handling.
                        GameManager.GetInstance().WareHouseManager.BuyAndUseVipCard(mytoolInfo.ToolId, (obj) =>
                        {
                        }, (obj) =>
                        {
                            AddVipTimeNetData result = obj as AddVipTimeNetData;
                            GameManager.GetInstance().PlayerManager.playerInfo.VIP_exp = result.vip_exp;
                            GameManager.GetInstance().PlayerManager.playerInfo.VIP_level = result.vip_level;
                            GameManager.GetInstance().PlayerManager.playerInfo.VIP_upexp = result.vip_upexp;

                            // The added time is the new end time minus the old, so it must be read
                            // before VIP_endtime is overwritten. It is only logged.
                            int changeTime = result.vip_etime - GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime;
                            GameManager.GetInstance().PlayerManager.playerInfo.VIP_endtime = result.vip_etime;

                            GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= count * price;
                            GameManager.GetInstance().PlayerManager.playerInfo.vaward = 1;

                            Debug.LogError("add time---------------------------------" + changeTime);
                            // This banner always reports one card's duration, because the
                            // one-argument overload is used.
                            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@VipTime_BuyScuess", FromatTimeStr(mytoolInfo.ToolId), null, null, null, null));
                            if (OnUseVipCardSuess != null)
                            {
                                OnUseVipCardSuess();
                            }
                        });
                        break;
                    default:
                        break;
                }

                // Both windows close right after the request is sent, without waiting for the
                // callbacks.
                optionDialogWindow.HideWindow(true);
                HideWindow(true);
            };
        }
    }

    private string FromatTimeStr(int vipCardCount, int toolId)
    {
        if (toolId == 499)
        {
            return vipCardCount + GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin011");
        }
        else if (toolId == 500)
        {
            return (vipCardCount * 3) + GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin011");
        }
        return null;
    }

    /// <summary>
    /// Single-card form: 1 for tool 499, 3 for tool 500, and null for other ids.
    /// </summary>
    private string FromatTimeStr(int toolId)
    {
        if (toolId == 499)
        {
            return 1 + GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin011");
        }
        else if (toolId == 500)
        {
            return 3 + GameManager.GetInstance().LanguageManager.GetLanguageByName("@vipwin011");
        }
        return null;
    }

    /// <summary>
    /// Maps the two item buttons to a tool id and price for the current type, then opens the
    /// dialog; CloseBtn fires the close hook before hiding.
    /// </summary>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        int toolId = 0, price = 0;

        MyToolInfo mytoolInfo = null;

        switch (gameObjName)
        {
            case "ToolItem1":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                switch (useToolType)
                {
                    case UseToolType.UseVipCard:
                        toolId = 499;
                        // Left slot prices: 158 for VIP card 499 and 10 for challenge book 6.
                        price = 158;
                        break;
                    case UseToolType.UseChallengeBook:
                        toolId = 6;
                        price = 10;
                        break;
                    default:
                        break;
                }
                // The warehouse lookup result is passed straight to OpenOptionDialogWin, which
                // reads its name, icon and amount.
                mytoolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolId);
                OpenOptionDialogWin(mytoolInfo, price);
                break;
            case "ToolItem2":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                switch (useToolType)
                {
                    case UseToolType.UseVipCard:
                        toolId = 500;
                        // Right slot prices: 388 for VIP card 500 and 48 for challenge book 7.
                        price = 388;
                        break;
                    case UseToolType.UseChallengeBook:
                        toolId = 7;
                        price = 48;
                        break;
                    default:
                        break;
                }
                mytoolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolId);
                OpenOptionDialogWin(mytoolInfo, price);
                break;
            case "CloseBtn":
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                if (OnUseVipOrChallengeBookWindowCloseEvent != null)
                {
                    OnUseVipOrChallengeBookWindowCloseEvent();
                }
                HideWindow(true);
                break;
        }
    }
}

/*
 * Drives a quantity-picker dialog for buying, selling, using or exchanging items.
 * InitOptionDialogWindow must be called first: it fills the localized captions through InitLabels,
 * checks the count range and stores it, and wires the scrollbar. After that, countNow holds the
 * current count and is changed from three places: the scrollbar's onChange handler and the add and
 * reduce buttons. Each of these raises OnCountChangeEvent and refreshes the count label. The Sure
 * button passes the final countNow to OnClickSureEvent and Cancel calls OnClickCancelEvent, and
 * both then hide the window.
 */
using UnityEngine;

/// <summary>
/// 选择框（商城，使用物品）
/// </summary>
public class OptionDialogWindow : NGUI_windowBase
{
    /// <summary>
    /// 加数量按钮
    /// </summary>
    public UIButton AddCountButton;
    /// <summary>
    /// 减数量按钮
    /// </summary>
    public UIButton ReduceCountButton;
    /// <summary>
    /// 确认按钮
    /// </summary>
    public UIButton SureButton;
    /// <summary>
    /// 取消按钮
    /// </summary>
    public UIButton CancelButton;
    /// <summary>
    /// 文本
    /// </summary>
    public UILabel DescribeLabel;
    /// <summary>
    /// 物品图片
    /// </summary>
    public UITexture Icon;
    /// <summary>
    /// 价格
    /// </summary>
    public UILabel Price;
    /// <summary>
    /// 物品数量
    /// </summary>
    public UILabel Count;
    /// <summary>
    /// 数量描述标签
    /// </summary>
    public UILabel CountDesLabel;
    /// <summary>
    /// 价格描述标签
    /// </summary>
    public UILabel PriceDesLabel;
    /// <summary>
    /// 数量调节条
    /// </summary>
    public UIScrollBar CountScrollBar;
    /// <summary>
    /// 货币图标
    /// </summary>
    public UISprite MoneySprite;
    /// <summary>
    /// 增减数量调节条事件
    /// </summary>
    public System.Action<int> OnCountChangeEvent;
    /// <summary>
    /// 确认事件
    /// </summary>
    public System.Action<int> OnClickSureEvent;
    /// <summary>
    /// 取消事件
    /// </summary>
    public System.Action OnClickCancelEvent;
    /// <summary>
    /// 最大值
    /// </summary>
    int countMax;
    /// <summary>
    /// 最小值
    /// </summary>
    int countMin;
    /// <summary>
    /// 当前数量
    /// </summary>
    int countNow;

    /// <summary>
    /// Row that shows the purchase count; InitLabels hides it only in the cave-use case.
    /// </summary>
    public GameObject Buynum;

    /// <summary>
    /// 初始化文本
    /// </summary>
    /// <param name="windowUseType">窗口用法</param>
    /// <param name="itemName">道具名</param>
    void InitLabels(OptionDialogWindowUseType windowUseType, string itemName, MoneyType moneyType)
    {
        Debug.LogError("type::" + windowUseType.ToString());
        // Each use type picks its own localized captions, and a type not listed here leaves all
        // three labels as they were. The item name is passed as a format argument to the
        // description only in the buy, buy-and-use, sell, use and exchange cases.
        switch (windowUseType)
        {
            case OptionDialogWindowUseType.UseForBuyingAndUsing:
                CountDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyCount");
                PriceDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyPrice");
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyAndUseDes", itemName);
                break;
            case OptionDialogWindowUseType.UseForBuying:
                CountDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyCount");
                PriceDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyPrice");
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyDes", itemName);
                break;
            case OptionDialogWindowUseType.UseForSelling:
                CountDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogSellCount");
                PriceDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogSellPrice");
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogSellDes", itemName);
                break;
            case OptionDialogWindowUseType.UseForUsing:
                CountDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogUseCount");
                // No price caption is set in this case; the caption's parent object, the whole
                // price row, is switched off instead.
                PriceDesLabel.transform.parent.gameObject.SetActive(false);
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogUseDes", itemName);
                break;
                //兑换 
            case OptionDialogWindowUseType.UseForExchange:
                CountDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionExchangeUseCount");
                PriceDesLabel.transform.parent.gameObject.SetActive(false);
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionExchangeUseDes", itemName);
                break;
            case OptionDialogWindowUseType.UseForStoreFuBenBuying:
                CountDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogUseStoreFuBenBuyCount");
                PriceDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyPrice");
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogUseStoreFuBenDes");
                break;
            case OptionDialogWindowUseType.UseForCaveUsing:
                CountDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogUseCount");
                PriceDesLabel.transform.parent.gameObject.SetActive(false);
                // The cave-use case also hides the purchase-count row and shows itemName as the
                // description text directly, with no localized wrapper.
                Buynum.SetActive(false);
                DescribeLabel.text = itemName;
                break;
            case OptionDialogWindowUseType.UseForCaveBuying:
                CountDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyCount");
                PriceDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyPrice");
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@hunting030");
                break;
            case OptionDialogWindowUseType.UseForWorldFuBenBossBuying:
                CountDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogUseStoreFuBenBuyCount");
                PriceDesLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@OptionDailogBuyPrice");
                DescribeLabel.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@WorldFuBenBossCount");
                break;
        }

        // The money sprite is optional; when present its sprite name follows the currency, and a
        // currency not listed here keeps the sprite it already had.
        if (MoneySprite != null)
        {
            Debug.LogError("moneyType == " + moneyType.ToString());
            switch (moneyType)
            {
                case MoneyType.GiftToken:
                    MoneySprite.spriteName = "GiftTicket";
                    break;
                case MoneyType.GoldCoin:
                    MoneySprite.spriteName = "Gold";
                    break;
                case MoneyType.GoldRoll:
                    MoneySprite.spriteName = "Money";
                    break;
                case MoneyType.Honor:
                    MoneySprite.spriteName = "Honor1";
                    break;
                //功勋 
                case MoneyType.Exploit:
                    MoneySprite.spriteName = "ExploitIcon";
                    break;
            }
        }
    }

    /// <summary>
    /// 初始化窗口
    /// </summary>
    /// <param name="windowUseType">窗口用途</param>
    /// <param name="itemName">道具名称</param>
    /// <param name="countMax">最大值</param>
    /// <param name="countMin">最小值</param>
    /// <param name="startValue">数值</param>
    /// <param name="priceValue">价格</param>
    /// <param name="itemIcon">道具图标</param>
    public void InitOptionDialogWindow(OptionDialogWindowUseType windowUseType, string itemName, int countMax, int countMin, int startValue, MoneyType moneyType, int priceValue, Texture2D itemIcon)
    {
        //初始化文本
        InitLabels(windowUseType, itemName, moneyType);
        //初始化数量
        Count.text = startValue.ToString();
        // The count and price labels and countNow are set before the range checks, so the dialog
        // shows startValue and its price even when the checks fail. The price is unit price times
        // count, e.g. 20 × 3 shows 60.
        countNow = startValue;
        //初始化价格
        if (Price != null)
            Price.text = (priceValue * countNow).ToString();
        // 物品个数检查
        Debug.LogError("countMin:" + countMin + "  countMax:" + countMax);
        // If either check fails the method returns early. countMax and countMin then keep their
        // earlier values (zero on a new component), the icon is not set and no scrollbar handler
        // is attached, so the add and reduce buttons step against those old bounds.
        if (countMax < countMin)
        {
            Debug.LogError("设置出错，请检查最大数量和最小数量：countMin:" + countMin + "  countMax:" + countMax);
            return;
        }
        else if (startValue > countMax || startValue < countMin)
        {
            Debug.LogError("设置出错，请检查开始数与最大数量和最小数量：countMin:" + countMin + "  countMax:" + countMax + "  startValue:" + startValue);
            return;
        }
        this.countMax = countMax;
        this.countMin = countMin;
        //初始化道具图片
        Icon.mainTexture = itemIcon;
        // A range with a single value would divide zero by zero, so the bar is pinned at 0.
        // Otherwise the count maps linearly onto 0..1, e.g. min 1, max 11, start 6 gives (6 − 1) /
        // 10 = 0.5.
        if (countMax == countMin)
        {
            CountScrollBar.scrollValue = 0;
        }
        else
        {
            CountScrollBar.scrollValue = (countNow - countMin) * 1f / (countMax - countMin);
        }
        // The handler reverses that mapping and rounds to the nearest whole count, e.g. 0.53 × 10
        // = 5.3 rounds to 5, plus min 1 gives 6. It captures priceValue and the countMax and
        // countMin parameters, so the price follows the unit price given here.
        CountScrollBar.onChange += delegate(UIScrollBar obj)
        {
            countNow = Mathf.RoundToInt(obj.scrollValue * (countMax - countMin)) + countMin;
            if (OnCountChangeEvent != null)
            {
                OnCountChangeEvent(countNow);
            }
            Count.text = countNow.ToString();
            Price.text = (priceValue * countNow).ToString();
        };
    }

    /// <summary>
    /// Plays the shared button click sound through the game's audio manager.
    /// </summary>
    void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    /// <summary>
    /// The clicked object is compared with each button's gameObject in turn; a click on any other
    /// object only runs the base handling.
    /// </summary>
    public override void ButtonEventBase(GameObject button)
    {
        base.ButtonEventBase(button);
        if (button == SureButton.gameObject)
        {
            addSoundForBtn();
            if (OnClickSureEvent != null)
            {
                // The count passed on is whatever countNow holds at click time, from the last
                // scrollbar move or button step.
                OnClickSureEvent(countNow);
            }
            HideWindow();
        }
        else if (button == CancelButton.gameObject)
        {
            addSoundForBtn();
            if (OnClickCancelEvent != null)
            {
                OnClickCancelEvent();
            }
            HideWindow();
        }
        else if (button == AddCountButton.gameObject)
        {
            addSoundForBtn();
            // Add acts only while the count is below countMax, so at the top of the range a click
            // just plays the sound. After the step, the scrollbar is moved to match, using the
            // same single-value guard and mapping as at init.
            if (countNow < countMax)
            {
                countNow++;
                Count.text = countNow.ToString();
                if (OnCountChangeEvent != null)
                {
                    OnCountChangeEvent(countNow);
                }
                if (countMax == countMin)
                {
                    CountScrollBar.scrollValue = 0;
                }
                else
                {
                    CountScrollBar.scrollValue = (countNow - countMin) * 1f / (countMax - countMin);
                }
            }
        }
        else if (button == ReduceCountButton.gameObject)
        {
            addSoundForBtn();
            // Reduce mirrors Add: it stops at countMin and re-syncs the bar the same way.
            if (countNow > countMin)
            {
                countNow--;
                Count.text = countNow.ToString();
                if (OnCountChangeEvent != null)
                {
                    OnCountChangeEvent(countNow);
                }
                if (countMax == countMin)
                {
                    CountScrollBar.scrollValue = 0;
                }
                else
                {
                    CountScrollBar.scrollValue = (countNow - countMin) * 1f / (countMax - countMin);
                }
            }
        }
    }
}

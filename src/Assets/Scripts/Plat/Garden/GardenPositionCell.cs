/*
 * Manages one square of the garden grid. It holds the data and the spawned view of the plant
 * placed on it, tracks whether the square can take a new plant, and counts down to the next
 * watering. PutOrgInGardenCell fills the square and wires press and click handlers on the plant
 * view. CallBackOrg, ClearCell and the watering reply reset or update the square. Update runs the
 * watering countdown each frame and, once a press has been held past 0.2 seconds, asks the owning
 * GardenPositionBase to show the plant's tips. The flags cellIsAvaible, cellIsEmpty and isPartCell
 * are shared by the placement checks and the click handler.
 */
using UnityEngine;

public class GardenPositionCell : pvz_monobase
{
    public Transform OrgPosition;
    public GameObject LandBg;
    public GameObject Watering;

    GardenPlantTemplate gardenPlantTemplate;
    /// <summary>
    /// Once CheckIsAviable or PutOrgInGardenCell turns this false, it stays false until ClearCell,
    /// CallBackOrg or SetPartCell(false) sets it back to true.
    /// </summary>
    bool cellIsAvaible = true;
    GardenOrgInfo gardenOrgInfo;
    /// <summary>
    /// Seconds left before the watering indicator appears; CheckCanWaterPlant counts it down and
    /// ResetOrgWaterState restarts it.
    /// </summary>
    float leftWaterTime;
    GardenPositionBase gardenPosition;
    bool isShowFunctionButtons;
    /// <summary>
    /// clickTime is the press start that Update uses for the tips delay, and it is zeroed on
    /// release; pressClickTime keeps the press start so the click handler can still measure how
    /// long the press lasted.
    /// </summary>
    float clickTime;
    float pressClickTime;
    bool isPressFunction;
    bool isShowTips;
    bool cellIsEmpty;
    bool isPartCell;

    //配合返回，提供地皮上植物的oid
    public int GetCanWaterOrg()
    {
        // Returns the plant's oid only while the watering indicator is shown, which happens after
        // the countdown has run out; otherwise it returns -1.
        if (gardenOrgInfo == null)
            return -1;
        if (Watering.activeSelf)
            return gardenOrgInfo.oid;
        return -1;
    }
    public bool IsTwiceOrg()
    {
        if (gardenOrgInfo != null)
        {
            Debug.LogError(gardenOrgInfo.pid);
            // True when the plant's base info, looked up by pid, has a GridNum of 2.
            return GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(gardenOrgInfo.pid).GridNum == 2;
        }
        return false;
    }
    public int GetCurrentCellIndex()
    {
        Debug.LogError("cell index:::"+(gardenOrgInfo.position_x + gardenOrgInfo.position_y * 6));
        // Flattens the plant's grid position using six columns per row: x 2 and y 1 give 2 + 1 * 6
        // = 8.
        return gardenOrgInfo.position_x + gardenOrgInfo.position_y * 6;
    }

    public bool CheckOrgIsInCell(int oid)
    {

        if (gardenOrgInfo == null)
            return false;
        if (oid == gardenOrgInfo.oid)
        {
            return true;
        }
        return false;
    }

    public void CallBackOrg(int oid)
    {
        // With no plant here, only the flags are reset and no effect plays.
        if (gardenOrgInfo == null)
        {
            cellIsEmpty = true;
            cellIsAvaible = true;
            isPartCell = false;
            return;
        }
        if (oid == gardenOrgInfo.oid)
        {
            // Plays both recall effects on the plant anchor; they are destroyed after 1.4 and 1.5
            // seconds.
            GameObject effectBiJin = ResourceManager.LoadResource("PVZ/Effect/gardenEffect/JinBi") as GameObject;
            effectBiJin.transform.parent = OrgPosition;
            effectBiJin.transform.localPosition = new Vector3(0, 0, -60);
            effectBiJin.transform.localScale = Vector3.one;
            GameObject.Destroy(effectBiJin, 1.4f);

            GameObject effect = ResourceManager.LoadResource("PVZ/Effect/gardenEffect/putToGarden/putToGarden") as GameObject;
            effect.transform.parent = OrgPosition;
            effect.transform.localPosition = new Vector3(0, 0, -60);
            effect.transform.localScale = Vector3.one;
            GameObject.Destroy(effect, 1.5f);

            cellIsEmpty = true;
            cellIsAvaible = true;
            isPartCell = false;
            gardenOrgInfo = null;

            // The template is captured so that the delayed removal destroys the recalled plant's
            // view. If PutOrgInGardenCell placed a new plant here during the one-second wait, the
            // field no longer matches, and the new plant's view, watering indicator and background
            // are left alone.
            GardenPlantTemplate recalledTemplate = gardenPlantTemplate;
            UnityUtilty.WaitToPlay(1f,
                () =>
                {
                    GameObject.Destroy(recalledTemplate.gameObject);
                    if (gardenPlantTemplate == recalledTemplate)
                    {
                        gardenPlantTemplate = null;
                        Watering.SetActive(false);
                        LandBg.SetActive(false);
                    }
                });
        }
    }

    public void SetPartCell(bool isPartCell)
    {
        Debug.LogError(name+"-------------------------------------------");
        // A part cell reports unavailable from CheckIsAviable; clearing the flag makes the cell
        // available again.
        this.isPartCell = isPartCell;
        if (!isPartCell)
            cellIsAvaible = true;
    }
    public int GetCanCallBackOrgId()
    {
        if (gardenOrgInfo == null)
            return -1;
        // Only a plant owned by the current player can be recalled; any other plant gives -1.
        if (gardenOrgInfo.ow_id == GameManager.GetInstance().PlayerManager.playerInfo.player_ID)
        {
            return gardenOrgInfo.oid;
        }
        return -1;

    }

    public void ResetOrgWaterState(WaterFinishData waterBackData)
    {
        if (gardenOrgInfo == null)
            return;
        // Replies that name a different plant are ignored.
        if (waterBackData.id == gardenOrgInfo.oid)
        {
            Watering.SetActive(false);
            // Restarts the countdown that CheckCanWaterPlant runs down before it shows the
            // indicator again.
            leftWaterTime = waterBackData.next_water;//下次浇灌时间
            gardenOrgInfo.hp = waterBackData.hp;
            GameObject WaterEffect = ResourceManager.LoadResource("PVZ/Effect/gardenEffect/ShuiHu") as GameObject;//加水效果
            WaterEffect.transform.parent = OrgPosition;
            WaterEffect.transform.localScale = Vector3.one;
            WaterEffect.transform.localPosition = new Vector3(0, 0, -60);
            GameObject.Destroy(WaterEffect, 2f);

            //刷新当前血量
            gardenPlantTemplate.FreshOrgBlood(gardenOrgInfo);

            // The warehouse entry for the plant gets the same hp, so both views agree; if the
            // plant is not found there, only an error is logged.
            OrganismsInfo orgInfo = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(waterBackData.id);
            if (orgInfo != null)
            {
                orgInfo.Hp = waterBackData.hp;
            }
            else
            {
                Debug.LogError("当前在仓库中没有id为" + waterBackData.id + "的植物，请检查");
            }

        }

    }

    public void ClearCell()
    {
        // All flags are reset even when no plant is present; the plant view and the indicators are
        // only touched when one is.
        isPartCell = false;
        cellIsAvaible = true;
        cellIsEmpty = true;
        if (gardenOrgInfo != null)
        {
            gardenOrgInfo = null;
            cellIsAvaible = true;
            Watering.SetActive(false);
            LandBg.SetActive(false);
            if (gardenPlantTemplate != null)
            {
                GameObject.Destroy(gardenPlantTemplate.gameObject);
            }
        }
    }

	/// <summary>
	/// Puts the org in garden cell.
	/// </summary>
	/// <param name="gardenOrgInfo">Garden org info.</param>
	/// <param name="gardenPosition">Garden position.</param>
	/// <param name="isPutIn">是否显示放上花园特效</param>
    public void PutOrgInGardenCell(GardenOrgInfo gardenOrgInfo,GardenPositionBase gardenPosition,bool isPutIn)
    {
        this.gardenPosition = gardenPosition;
        this.gardenOrgInfo = new GardenOrgInfo(gardenOrgInfo);

        // The watering countdown starts from the info's water_ntime.
        leftWaterTime = gardenOrgInfo.water_ntime;


        GardenWindowControl gardenWindowControl=GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>() as GardenWindowControl;
        // The plant view is created by the garden window control and placed under the anchor at
        // its origin and unit scale.
        gardenPlantTemplate = gardenWindowControl.CreatePlantTemplate();
        gardenPlantTemplate.transform.parent = OrgPosition;
        gardenPlantTemplate.transform.localPosition = Vector3.zero;
        gardenPlantTemplate.transform.localScale = Vector3.one;
        gardenPlantTemplate.InitPlantTemplateInfo(gardenOrgInfo);

        // During placement the background is visible, so it is recoloured. Because gardenOrgInfo
        // is now set, CheckIsAviable turns cellIsAvaible false and the square shows red.
        if (LandBg.activeSelf)
        {
            SetIsCanPutState(CheckIsAviable());
        }
        BindFunctionButtons();


        if (isPutIn)
        {
            ShowPutEffect();
        }

        // Marking the square filled lets the click handler open the function buttons, and later
        // placement checks see the square as taken.
        cellIsEmpty = false;
        cellIsAvaible = false;
    }

    //显示放入特效
    void ShowPutEffect()
    {
        GameObject effect = ResourceManager.LoadResource("PVZ/Effect/gardenEffect/putToGarden/putToGarden") as GameObject;
        effect.transform.parent = OrgPosition;
        effect.transform.localPosition = new Vector3(0, 0, -60);
        effect.transform.localScale = Vector3.one;
        GameObject.Destroy(effect, 2f);
    }

    //绑定功能按钮
    void BindFunctionButtons()
    {
        // A press starts the timing that Update uses to show tips after 0.2 seconds. A release
        // stops that timing and hides the tips, and the hide callback clears isShowTips so the
        // next press can show them again.
        UIEventListener.Get(gardenPlantTemplate.Bg.gameObject).onPress = delegate(GameObject go, bool isPress)
        {
            if (isPress)
            {
                GameManager.GetInstance().AudioManager.AddSound("button_normal");
                clickTime = Time.realtimeSinceStartup;
                pressClickTime = clickTime;
                isPressFunction = true;
            }
            else
            {
                isPressFunction = false;
                clickTime = 0;
                gardenPosition.HideGardenOrgTips(delegate
                {
                    isShowTips = false;
                });
            }
        };

        UIEventListener.Get(gardenPlantTemplate.Bg.gameObject).onClick=delegate(GameObject obj)
        {
            GameManager.GetInstance().AudioManager.AddSound("button_normal");
            // A press longer than 0.4 seconds counts as a tips hold, not a click: a press at 10.0
            // and a release at 10.5 give 0.5, so no buttons open.
            if (Time.realtimeSinceStartup - pressClickTime > 0.4f)
                return;

            // No buttons open for an empty square or while they are already showing.
            if (cellIsEmpty||isShowFunctionButtons)
                return;
            //显示功能按钮
            gardenPosition.ShowGardenOrgFuntionButtons(this,
                delegate
            {
                isShowFunctionButtons = true;
            });

            //点击hid掉植物按钮面板
            UICamera.currentTouch.PressChangeObjectEvent = delegate(GameObject go)
            {
                // Pressing any object other than this plant's background closes the buttons;
                // HideGardenOrgFunctionButtons removes this handler again.
                if (go != null
                    && gardenPlantTemplate != null
                    && go != gardenPlantTemplate.Bg.gameObject)
                {
                    HideGardenOrgFunctionButtons(go);
                }
            };
        };
    }

    public void HideGardenOrgFunctionButtons(GameObject go)
    {
         // The flag and the touch handler are cleared only when the position base calls back.
         gardenPosition.HideGardenOrgFunctionButtons(go,delegate
        {
            isShowFunctionButtons = false;
            UICamera.currentTouch.PressChangeObjectEvent = null;
        });
    }

    //显示所在状态
    public void ShowCellBg(bool aviable)
    {
        LandBg.gameObject.SetActive(true);
        SetIsCanPutState(aviable);
    }

    public void ShowCellBg()
    {
        LandBg.gameObject.SetActive(true);
        // The colour follows the cell's own availability check.
        SetIsCanPutState(CheckIsAviable());
    }
    //隐藏
    public void HideCellBg()
    {
        LandBg.gameObject.SetActive(false);
    }

    //决定是否可以摆放亦或是显示颜色
    public void SetIsCanPutState(bool isCanPut)
    {
        if (LandBg == null)
        {
            Debug.LogError(" the cell " + name + "  landBg is null..............");
        }
        // Green marks a square that can take a plant, red one that cannot.
        if (isCanPut)
        {
            LandBg.GetComponent<UISprite>().spriteName = "green";
        }
        else
        {
            LandBg.GetComponent<UISprite>().spriteName = "red";
        }
    }

    //检查cell是否可以被使用
    public bool CheckIsAviable()
    {
        // The flag is only re-evaluated while it is still true. A part cell or a present plant
        // makes it false, and it then stays false across calls until a reset sets it true again.
        if (cellIsAvaible)
        {
            if (isPartCell)
            {
                cellIsAvaible = false;
            }
            else
            {
                if (gardenOrgInfo == null)
                {
                    cellIsAvaible = true;
                }
                else
                {
                    cellIsAvaible = false;
                }
            }
        }
        return cellIsAvaible;
    }

    //检测是否可以播放浇灌动画
    public void CheckCanWaterPlant()
    {
        if (gardenOrgInfo == null)
            return;
        // While the indicator shows, the countdown pauses until a watering reply hides the
        // indicator.
        if (Watering.activeSelf)
            return;
        // The countdown runs in seconds by frame time: a next_water of 3 shows the indicator after
        // about three seconds of frames.
        if (leftWaterTime > 0)
        {
            leftWaterTime -= Time.deltaTime;
        }

        if (leftWaterTime <= 0)
        {
            Watering.SetActive(true);


        }
    }

    void Update()
    {

        CheckCanWaterPlant();

        // Tips appear once per press held longer than 0.2 seconds; isShowTips blocks repeats until
        // the hide callback clears it.
        if (gardenPosition != null && isPressFunction && clickTime > 0)
        {
            if (Time.realtimeSinceStartup > clickTime + 0.2f)
            {
                if (!isShowTips)
                {
                    isShowTips = true;
                    gardenPosition.ShowGardenOrgTips(gardenOrgInfo, this);
                }
            }
        }

    }
}

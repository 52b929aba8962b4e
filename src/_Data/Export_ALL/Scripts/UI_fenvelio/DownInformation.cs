/*
 * Monster preview strip shown during plant choosing. InitMonsters or InitStoreFuBenMonsters places
 * one button per monster under monstersroot, named Monster0, Monster1 and so on, each carrying
 * that monster's model as an icon. Clicking a button opens an info tip parented under it. In Bijou
 * battles, Monster0–4 read the stone dungeon list and the others read the monster list. The close
 * button reopens plant choosing through ChoosePlantCtrl and hides this window.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class DownInformation : NGUI_windowBase
{
    public CaveInfo caveInfo;
    [HideInInspector]
    public OrganismsInfo[] list_plant = new OrganismsInfo[10];

    public GameObject screenEnemyPoint;
    public GameObject BoxGameObj;

    public HardType cavePlayMode;
    //是否限时副本模式
    [HideInInspector]
    public bool IsInActivityDungeons = false;

    [HideInInspector]
    public bool IsInCave = false;

    public UILabel text;
    private List<MonsterInfo> monsterInfos;
    private List<MonsterBaseInfo> Storefubeninfos;
    private HardType hardType;
    public GameObject monstersroot;
    /// <summary>
    /// X position of the next monster button, which moves 120 to the right per button: -250, -130,
    /// -10, 110 and so on. Nothing here resets it, so a second init call continues from where the
    /// first one stopped.
    /// </summary>
    int stardistance = -250;
    [HideInInspector]
    public bool IsInStoneDungeons = false;


    static Dictionary<string, int> km = null;

    /// <summary>
    /// Name of the last clicked object. The tip methods use it to find the button they attach to.
    /// </summary>
    private string monstername = string.Empty;

    protected override void begin()
    {
        base.begin();
        SetWindowCollider();
        text.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@plantchoose006");

        // Bijou and Activity battles hide the reward box button.
        if (GameManager.GetInstance().BattleManager.GetCurrentBattleType() == BattleType.Bijou||
            GameManager.GetInstance().BattleManager.GetCurrentBattleType() == BattleType.Activity)
        {
            BoxGameObj.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化怪物框内容
    /// </summary>
    public void InitMonsters(List<MonsterInfo> monsterInfos, HardType gamePlayMode)
    {
        this.monsterInfos = monsterInfos;
        this.hardType = gamePlayMode;
        CaveCtrl ctrl = GameManager.GetInstance().UIControlManager.GetControl("CaveCtrl") as CaveCtrl;
        for (int i = 0; i < monsterInfos.Count; i++)
        {
            GameObject win = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_caveButton");
            // This name is what buttonEventBase receives on a click, so index i here matches the
            // case named Monster plus i there.
            win.name = "Monster" + i;
            win.transform.parent = monstersroot.transform;
            win.transform.localPosition = new Vector3(stardistance, 0);
            win.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            win.GetComponent<NGUI_buttonBase>().fatherWindow = this;
            GameObject model = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(monsterInfos[i].pid, true);
            model.GetComponent<PVZ_organisms_ctrl>().isIco = true;
            model.transform.parent = win.transform;
            model.transform.localPosition = new Vector3(0, 0, 0);
            // A negative x scale mirrors the model horizontally inside a button that is already
            // shrunk to 70%.
            model.transform.localScale = new Vector3(-1, 1, 1);
            stardistance += 120;
        }
    }



    /// <summary>
    /// Same layout as InitMonsters, but built from MonsterBaseInfo and kept in Storefubeninfos,
    /// which the Bijou click cases read.
    /// </summary>
    public void InitStoreFuBenMonsters(List<MonsterBaseInfo> monsterInfos, HardType gamePlayMode)
    {
        this.Storefubeninfos = monsterInfos;
        this.hardType = gamePlayMode;

        for (int i = 0; i < monsterInfos.Count; i++)
        {
            GameObject win = GameManager.GetInstance().NGUIManager.OpenWindow("PVZ_caveButton");
            win.name = "Monster" + i;
            win.transform.parent = monstersroot.transform;
            win.transform.localPosition = new Vector3(stardistance, 0);
            win.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            win.GetComponent<NGUI_buttonBase>().fatherWindow = this;
            GameObject model = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgPid(monsterInfos[i].pid, true);
            model.GetComponent<PVZ_organisms_ctrl>().isIco = true;
            model.transform.parent = win.transform;
            model.transform.localPosition = new Vector3(0, 0, 0);
            model.transform.localScale = new Vector3(-1, 1, 1);
            stardistance += 120;
        }
    }

    private void OpenShowMonsterInfo(int index)
    {

        GameObject obj = GameManager.GetInstance().NGUIManager.OpenWindow("cave_monterinfo_tips");
        // GameObject.Find looks up an active object by the clicked name, such as Monster2. The tip
        // is placed at that object's origin.
        obj.transform.parent =GameObject.Find(monstername).transform;
        obj.transform.localPosition = Vector3.zero;
        // The index must fall inside the list given to InitMonsters.
        obj.GetComponent<cave_monterinfo_tips>().InitUiRule(monsterInfos[index],hardType);
    }

    private void OpenShowStoreFuBenMonsterInfo(int index)
    {

        GameObject obj = GameManager.GetInstance().NGUIManager.OpenWindow("cave_monterinfo_tips");
        obj.transform.parent = GameObject.Find(monstername).transform;
        // This tip is scaled by 1.5 and, unlike the monster tip, its local position is not reset
        // after reparenting.
        obj.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        obj.GetComponent<cave_monterinfo_tips>().initStoreFuBenOrg(Storefubeninfos[index]);
    }


    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        // Stored before the switch so the tip methods can find the clicked button by name.
        monstername = gameObjName;
        switch (gameObjName)
        {
            // Reopens plant choosing with its stored battle setup, then hides this window.
            case "buttonClose":
                {
                  GameManager.GetInstance().AudioManager.AddSound("button_normal");
                  ChoosePlantCtrl ctrl3 = GameManager.GetInstance().UIControlManager.GetControl<ChoosePlantCtrl>() as ChoosePlantCtrl;
                  ctrl3.OpenCurrentOranismChooseWindow();
                  HideWindow();
                  break;
                }
                // Cases Monster0 to Monster4 show the stone dungeon tip in Bijou battles and the
                // monster tip otherwise.
                case "Monster0":
                {
                    if (GameManager.GetInstance().BattleManager.GetCurrentBattleType() == BattleType.Bijou)
                    {
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        OpenShowStoreFuBenMonsterInfo(0);
                    }
                  else
                    {
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        OpenShowMonsterInfo(0);
                    }
                    break;
                }
                case "Monster1":
                    {
                        if (GameManager.GetInstance().BattleManager.GetCurrentBattleType() == BattleType.Bijou)
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                            OpenShowStoreFuBenMonsterInfo(1);
                        }
                        else
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                            OpenShowMonsterInfo(1);
                        }
                        break;
                    }
                case "Monster2":
                    {
                        if (GameManager.GetInstance().BattleManager.GetCurrentBattleType() == BattleType.Bijou)
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                            OpenShowStoreFuBenMonsterInfo(2);
                        }
                        else
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                            OpenShowMonsterInfo(2);
                        }
                        break;
                    }
                case "Monster3":
                    {
                        if (GameManager.GetInstance().BattleManager.GetCurrentBattleType() == BattleType.Bijou)
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                            OpenShowStoreFuBenMonsterInfo(3);
                        }
                        else
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                            OpenShowMonsterInfo(3);
                        }
                        break;
                    }
                case "Monster4":
                    {
                        if (GameManager.GetInstance().BattleManager.GetCurrentBattleType() == BattleType.Bijou)
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                            OpenShowStoreFuBenMonsterInfo(4);
                        }
                        else
                        {
                            GameManager.GetInstance().AudioManager.AddSound("button_normal");
                            OpenShowMonsterInfo(4);
                        }

                        break;
                    }
                // Monster5 and Monster6 use the monster list in every battle type. Buttons past
                // Monster6 fall to the default case and show no tip.
                case "Monster5":
                    {
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        OpenShowMonsterInfo(5);
                        break;
                    }
                case "Monster6":
                    {
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        OpenShowMonsterInfo(6);
                        break;
                    }
                // Opens the cave reward info through CaveCtrl. begin hides this button in Bijou
                // and Activity battles.
                case "BoxButton":
                    {
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        CaveCtrl BoxCtrl = GameManager.GetInstance().UIControlManager.GetControl<CaveCtrl>() as CaveCtrl;
                        BoxCtrl.OpenCaveRewardInfo();
                        break;
                    }
                default:
                    break;
            }
    }
}

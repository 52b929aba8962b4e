/*
 * Runs the jewel-mine screen. It parses a gate description from a server response and places its
 * zombies on numbered slots. Tapping a zombie spends an attack, asks the server for the result,
 * and plays the critical-hit, gem-falling, reward and gate-pass sequences. Delays use a hand-made
 * queue instead of coroutines: WaitToDo appends to delayEvents, DoUpdate fires due entries, and
 * nested WaitToDo calls chain each sequence. The tap handler and the delayed steps share
 * currentBeatZombineRoot, isHandleBeat, leftAttackTime and dictionaries keyed by the zombie
 * GameObject. SetJewelMineGateInfor must be called first, because its one-time Init creates the
 * delay queue.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;

using LitJson;

using SmoothMoves;


/// <summary>
/// Window built on NGUI_windowBase; its DoUpdate override tracks the aim reticle and advances the
/// delay queue every frame.
/// </summary>
public class JewelMineWindow : NGUI_windowBase
{   
	public Transform OkButton;

    /// <summary>
    /// Folder prefix for the effect prefabs loaded with Resources.Load, completed with names such
    /// as "PassGate", "zombieComing", "ZombieDig", "Baoji" plus a multiple and "GemStoneFalling"
    /// plus a multiple.
    /// </summary>
    private const string jewelMineEffectPath = "PVZ/Effect/jewelMine/Prefabs/";

    /// <summary>
    /// Reticle that follows the pointer while a zombie is held down; ShowZombieAimTarget shows and
    /// hides it through its alpha, not by deactivating it.
    /// </summary>
    public UISprite aimTarget;

    public Transform objRoot;//宝石挖矿界面的相关组件以及动画特效的父层.3D动画

    public Transform oneNumberRoot; //关卡头上的一位数字

    public Transform twoNumberRoot;  //关卡头上的两位数字

    /// <summary>
    /// Parent of the slot transforms named "ZombiePosition" plus a position number; InitZombie
    /// parents each zombie to the slot its pos value selects.
    /// </summary>
    public Transform ZombiePositionRoot;

    /// <summary>
    /// Root of the one-digit display for remaining attacks; SetGateNumber shows either this root or
    /// the two-digit one and hides the other.
    /// </summary>
    public Transform leftAttackTimeOneNumRoot;

    public Transform leftAttackTimeTwoNumRoot;

    public UISprite maxBaojiTimeSprite;  //最高暴击数

    public UIButton passGateButton;      //过关奖励

    public UISlider largeHpBar;       //大血条

    public UISlider smallHpBar;

    public UIButton addAttackTime;    //添加挖取次数

    public UIButton returnButton;    //返回

    public UIButton helpButton;     //帮助

    public UIButton vipButton;      //暴击奖励

    public Transform gatePercentageRoot;   //关卡完成的百分数

    public Transform baoJIPercentageRoot;  //当前暴击触发几率

    public UISlider baojiProgressBar;   //当前暴击进度条

    public UISlider gateProgressBar;   //关卡完成度进度条

    public UISprite bossSprite;      // 左上角的boss标记

    /// <summary>
    /// True while the reticle is visible; HandleBeatZombie tracks the pointer only while this is
    /// set.
    /// </summary>
    bool updateAimTarget;

    JewelMineGateInfo jewelMineGateInfo;//当前关卡信息

    /// <summary>
    /// Set by the zombie's onPress handler and cleared when the pointer leaves that zombie or the
    /// reticle is hidden.
    /// </summary>
    UnityEngine.GameObject pressZombie;  //当前按下的僵尸

    /// <summary>
    /// Created on the first PlayNextZombiesComingAnimation call and reused for later gates.
    /// </summary>
    BoneAnimation zombieComing;

    /// <summary>
    /// Four cached slots indexed by GetAnimationIndex; each slot is loaded on first use and then
    /// reused.
    /// </summary>
    BoneAnimation[] fallGemStoneAnimation;//宝石掉落动画

    /// <summary>
    /// Same four-slot cache as fallGemStoneAnimation, holding one critical-hit effect per multiple.
    /// </summary>
    BoneAnimation[] baoJiAnimation;       //暴击动画

    BoneAnimation passGateAnimation;  //过关动画

    UnityEngine.GameObject zombieDig;   //僵尸挖地

    /// <summary>
    /// Zombie whose beat is in progress. While it is non-null, new clicks are ignored and a press
    /// shows no reticle. Delayed callbacks of the beat sequence and ChangeHpScrollBar read it, so
    /// it is cleared only by DelayToRecoverBeatZombie or a failed response.
    /// </summary>
    UnityEngine.GameObject currentBeatZombineRoot;

    /// <summary>
    /// Keyed by picid; only the first zombie with a given picid is stored. BeatZombieUpdateUI uses
    /// it only as a presence check.
    /// </summary>
    Dictionary<int, UnityEngine.GameObject> zombiesList;

    /// <summary>
    /// HP slider of each zombie, keyed by the zombie root; SetHPBar adds entries and
    /// ChangeHpScrollBar updates them.
    /// </summary>
    Dictionary<UnityEngine.GameObject, UISlider> zombieHpBars;

    /// <summary>
    /// Local hit points per zombie root, set when the zombie appears and lowered by one for each
    /// beat.
    /// </summary>
    Dictionary<UnityEngine.GameObject, int> zombieHps;

    /// <summary>
    /// Maximum hit points per zombie root; the divisor for every HP bar value.
    /// </summary>
    Dictionary<UnityEngine.GameObject, int> zombieMaxHps;

    /// <summary>
    /// Three digit sprites named Number1 to Number3 under gatePercentageRoot; PrePareNumbers fills
    /// them and ShowPercentage writes into them.
    /// </summary>
    UISprite[] levelPercentNumbers;

    UISprite[] baoJiPercentNumbers;

    /// <summary>
    /// Pending timed callbacks. Init creates this list, so WaitToDo and every sequence built on it
    /// depend on Init having run.
    /// </summary>
    List<DelayPrameter> delayEvents;

    /// <summary>
    /// Non-null only while the new-player tutorial is active, which is when the gate's helper value
    /// is not 3.
    /// </summary>
    PVZ_JewelMineTutorial jewelMineTutorial;


    /// <summary>
    /// Tutorial beat counter passed to the tutorial's BeatZombie; forced to 2 when the gate's
    /// helper is 2, otherwise incremented on each tap.
    /// </summary>
    int beatZombieCount;
    
    /// <summary>
    /// Extra attacks the player may still buy. ShowNotEnoughMessage caps it by currency, and
    /// UpdateAttackTime lowers it after a purchase.
    /// </summary>
    int canBuyCount;
    
    int leftAttackTime;
    
    /// <summary>
    /// True from an accepted tap until recovery; a second guard so that no second beat request
    /// starts while one is in flight.
    /// </summary>
    bool isHandleBeat;
    
    /// <summary>
    /// Pool of dig-effect instances. Inactive entries are free for reuse, and the first entry is
    /// the template loaded in InitZombieDigBudAnimation.
    /// </summary>
    List<UnityEngine.GameObject> zombieDigList;
    
    /// <summary>
    /// Created lazily by HideZombieDig as the parent of dig effects returned to the pool.
    /// </summary>
    UnityEngine.GameObject zombieDigRoot;

    string amount;

    [HideInInspector]
    public string vip_tooID;

    /// <summary>
    /// Zombie taps are ignored until this is true. It is set at once when there is no tutorial, or
    /// when tutorial step 1 is shown on the helper zombie.
    /// </summary>
    bool isReady;
    private JewelMineControl jewelMineControl;
    /// <summary>
    /// Guards Init so that listeners, templates and the delay queue are set up only once, even when
    /// a new gate re-runs InitJewelMineWindow.
    /// </summary>
    bool isInit;
    /// <summary>
    /// Count last picked in the buy dialog. UpdateAttackTime uses it to take 10 currency per attack
    /// and to lower canBuyCount.
    /// </summary>
    private int buyBeatTimeCount;

    /// <summary>
    /// Turns off the window's own BoxCollider, if present, so it cannot catch clicks or be the
    /// nearest raycast hit in place of a zombie's collider. It runs each time a zombie appears.
    /// </summary>
    void HideWindowCollider()
    {
        Collider boxCollider = transform.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            boxCollider.enabled = false;
        }
    }

    void InitJewelMineWindow()
    {
        // Init must come first because it creates delayEvents, which DelayToLoadZombie needs.
        Init();

        if (jewelMineGateInfo != null)
        {           
            // The tutorial decision comes before zombies load, because InitZombie and the appear
            // step both check jewelMineTutorial.
            AddNewPlayerTutourail();
            leftAttackTime = leftAttackTime = UnityUtilty.ConvertData<int>(jewelMineGateInfo.count);
            canBuyCount = UnityUtilty.ConvertData<int>(jewelMineGateInfo.canBuyCount);
            SetVipButton();
            // The false flag writes the value and the digits at once, with no tween, because this
            // is the first display of the gate.
            SetCurrentBaojiProbability(UnityUtilty.ConvertData<int>(jewelMineGateInfo.probability),false);
            SetCurrentLevelRate(UnityUtilty.ConvertData<int>(jewelMineGateInfo.rate),false);
            SetGateNumber(oneNumberRoot.gameObject, twoNumberRoot.gameObject, UnityUtilty.ConvertData<int>(jewelMineGateInfo.level), 1.0f,true);
            SetLeftAttackTime(leftAttackTime);
            SetMaxBaoJiCount(UnityUtilty.ConvertData<int>(jewelMineGateInfo.maxMultiple));
            SetPassGateRewardTips(jewelMineGateInfo);

            // Zombies are queued 0.5 s apart by list index; three zombies appear at 0, 0.5 and 1.0
            // s.
            for (int i = 0; i < jewelMineGateInfo.zombies.Count; i++)
            {
                DelayToLoadZombie(i);
            }
        }
   }//end:InitJewelMineWindow();


    protected override void OnDisable()
    {
        base.OnDisable();
        // Runs after base.OnDisable and frees assets no longer referenced once the window is
        // disabled.
        Resources.UnloadUnusedAssets();
    }

    public override void OnStartAnimComplete()
    {
        base.OnStartAnimComplete();

        // Once the opening animation finishes, the main window is hidden through the controller,
        // if one has been set.
        if (jewelMineControl != null)
        {
            jewelMineControl.HideMainWindow();
        }
    }

    /// <summary>
    /// One-time setup of the delay queue, digit sprites, button handlers, reticle and dig template;
    /// later calls return at once.
    /// </summary>
    void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        delayEvents = new List<DelayPrameter>();

        PrePareNumbers(gatePercentageRoot, baoJIPercentageRoot);

        // The boss sign and both HP bars are templates. They stay hidden here, and AddBossSprite
        // and SetHPBar activate their clones.
        if (bossSprite != null)
        {
            bossSprite.gameObject.SetActive(false);
        }

        if (smallHpBar != null)
        {
            smallHpBar.gameObject.SetActive(false);
        }

        if (largeHpBar != null)
        {
            largeHpBar.gameObject.SetActive(false);
        }

        if (addAttackTime != null)
        {
            // Tapping the add-attacks button plays the click sound and opens the same purchase
            // flow used when attacks run out.
            UIEventListener.Get(addAttackTime.gameObject).onClick = delegate(UnityEngine.GameObject go)
            {
                addSoundForBtn();
                ShowNotEnoughMessage();
            };
        }
        else
        {
            UnityEngine.Debug.LogError("the add attack time is null...........");
        }

        if (returnButton != null)
        {
            UIEventListener.Get(returnButton.gameObject).onClick = delegate(UnityEngine.GameObject go)
            {
                addSoundForBtn();
                // DestroyWhenClose is set before HideWindow so that this close destroys the
                // window; the main window is reopened and coroutines are stopped.
                DestroyWhenClose = true;
                MainWindowControl mcontrol = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
                if (mcontrol != null)
                {
                    mcontrol.OpenWindow();
                }
                HideWindow(true);
                StopAllCoroutines();
            };
        }
        
        ShowZombieAimTarget(false);

        InitZombieDigBudAnimation();       
    }//end:Init();


    void addSoundForBtn()
    {
        GameManager.GetInstance().AudioManager.AddSound("button_normal");
    }

    /// <summary>
    /// Finds the children Number1 to Number3 under both roots and keeps their sprites; it does
    /// nothing if either root is null, and each array is allocated once.
    /// </summary>
    void PrePareNumbers(Transform levelNumberRoot, Transform baoJiNumberRoot)
    {
        if (levelNumberRoot == null || baoJiNumberRoot == null)
        {
            return;
        }

        if (levelPercentNumbers == null)
        {
            levelPercentNumbers = new UISprite[3];
        }

        if (baoJiPercentNumbers == null)
        {
            baoJiPercentNumbers = new UISprite[3];
        }

        for (int i = 1; i <= 3; i++)
        {
            levelPercentNumbers[i - 1] = levelNumberRoot.FindChild("Number" + i).GetComponent<UISprite>();
        }

        for (int i = 1; i <= 3; i++)
        {
            baoJiPercentNumbers[i - 1] = baoJiNumberRoot.FindChild("Number" + i).GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// Shows 0 to 100 using the gate-style digit sprites at 0.4 of their pixel size. Digits come
    /// least significant first, so numbers[0] takes the units digit. For 57 the list is gate7,
    /// gate5, so numbers[0] shows 7, numbers[1] shows 5 and numbers[2] is hidden; for 100,
    /// numbers[2] shows 1.
    /// </summary>
    void ShowPercentage(int value,UISprite [] numbers)
    {
        if (numbers != null)
        {
            float sizeRatio = 0.4f;

            // Clamping keeps the digit count at three or fewer, so the list always fits the three
            // sprites.
            value = Mathf.Clamp(value, 0, 100);

            List<string> numberSprites = GetImageNumberSpriteName(value, true);
            numbers[0].spriteName = numberSprites[0];
            // MakePixelPerfect resets the scale to the sprite's native size before the 0.4 factor
            // is applied, so repeated calls do not shrink the digit further.
            numbers[0].MakePixelPerfect();
            numbers[0].transform.localScale *= sizeRatio;

            if (value < 10)
            {
                numbers[1].gameObject.SetActive(false);
                numbers[2].gameObject.SetActive(false);
            }
            else if (value >= 10 && value < 100)
            {
                numbers[1].gameObject.SetActive(true);
                numbers[1].spriteName = numberSprites[1];
                numbers[1].MakePixelPerfect();
                numbers[1].transform.localScale *= sizeRatio;
                numbers[2].gameObject.SetActive(false);
            }
            else
            {
                numbers[1].gameObject.SetActive(true);
                numbers[1].spriteName = numberSprites[1];
                numbers[1].MakePixelPerfect();
                numbers[1].transform.localScale *= sizeRatio;
                numbers[2].gameObject.SetActive(true);
                numbers[2].spriteName = numberSprites[2];
                numbers[2].MakePixelPerfect();
                numbers[2].transform.localScale *= sizeRatio;
            }
        }
        else
        {
            UnityEngine.Debug.LogError("number is null....");
        }
    }
    /// <summary>
    /// A direction of 1 mirrors the zombie by negating the x scale of its first BoneAnimation
    /// child; any other value keeps the prefab's facing.
    /// </summary>
    void SetZombieDirection(JewelMineZombiesInfo zombiesInfo, UnityEngine.GameObject zombieRoot)
    {
        if (zombiesInfo.direction == 1)
        {
            BoneAnimation zombieAnimaiton = zombieRoot.GetComponentInChildren<BoneAnimation>();
            if (zombieAnimaiton != null)
            {
                zombieAnimaiton.transform.localScale = new Vector3(-1.0f * zombieAnimaiton.transform.localScale.x, zombieAnimaiton.transform.localScale.y, zombieAnimaiton.transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// Loads the model for picid. If that fails it loads a random organism prefab numbered 1 to 19,
    /// since the integer Random.Range excludes 20. The appear sequence runs only if InitZombie
    /// succeeds; if no dig animation comes back, PlayZombieAppearAnimation does nothing and the
    /// zombie stays inactive.
    /// </summary>
    void LoadZombine(JewelMineZombiesInfo zombiesInfo,int id)
    {
        UnityEngine.GameObject zombie = GameManager.GetInstance().OrganismManager.LoadOrganismModelByOrgImageId(zombiesInfo.picid);
        if (zombie == null)
        {
            int rand = UnityEngine.Random.Range(1, 20);
            zombie = ResourceManager.LoadResource("PVZ/Orgabisms/"+rand+"/"+rand) as UnityEngine.GameObject;
        }
        Transform zombiePosition = null;
        BoneAnimation zombieDigAnimaiton = null;
        //加载成功
        if (InitZombie(zombiesInfo, zombie, id, ref zombiePosition, ref zombieDigAnimaiton))
        {   
            PlayZombieAppearAnimation(zombie, zombiesInfo, zombieDigAnimaiton);
        }
    }//end:LoadZombine();

    /// <summary>
    /// Returns false only when the model or ZombiePositionRoot is missing. The name is set to
    /// picid_id, which GetPicIdOrZombieIdByName later splits and the tutorial matches by suffix. If
    /// no slot matches pos, the zombie is not parented but the method still returns true.
    /// </summary>
    bool InitZombie(JewelMineZombiesInfo zombiesInfo, UnityEngine.GameObject zombieGameObject,int id, ref Transform zombiePosition, ref BoneAnimation zombieDigAnimation)
    {
        if (zombieGameObject != null && ZombiePositionRoot != null) 
        {
            zombieGameObject.SetActive(true);
            PVZ_organisms_ctrl pvzOrgControl = zombieGameObject.GetComponentInChildren<PVZ_organisms_ctrl>();
            if (pvzOrgControl != null)
            {
                pvzOrgControl.isIco = true;
            }        

            // During the tutorial the zombie at list index 1 is always moved to slot 0.
            if (jewelMineTutorial != null && id == 1)
            {
                zombiesInfo.pos = 0;
            }
            zombiePosition = UnityUtilty.GetNGUIPart<Transform>(ZombiePositionRoot, "ZombiePosition" + (zombiesInfo.pos));

            if (zombiePosition != null)
            {
                // The slot's local z is set to 0 before the zombie is attached.
                Vector3 zombiepos = UnityUtilty.ChangeVector3(zombiePosition.localPosition, VectorPart.Z, 0.0f);
                zombiePosition.localPosition = zombiepos;
                zombieGameObject.name = zombiesInfo.picid + "_" + zombiesInfo.id;             
                zombieGameObject.transform.parent = zombiePosition;
                zombieGameObject.transform.localPosition = Vector3.zero;
                zombieGameObject.transform.localScale = Vector3.one;
                SetZombieDirection(zombiesInfo, zombieGameObject);
            }
            // Left inactive so that it appears only when the delayed appear step runs.
            zombieGameObject.SetActive(false);

            if (zombiesList == null)
            {
                zombiesList = new Dictionary<int, UnityEngine.GameObject>();
            }

            // A second zombie with the same picid is not stored, so the map keeps the first one.
            if (!zombiesList.ContainsKey(zombiesInfo.picid))
            {
                zombiesList.Add(zombiesInfo.picid, zombieGameObject);
            }

            if (zombieDig != null)
            {
                zombieDigAnimation = AddZobimeDig(zombiePosition);
            }
            return true;
        }
        return false;       
    }//end.

    /// <summary>
    /// Returns a dig effect to the pool by moving it under ZombieDigRoot and deactivating it;
    /// AddZobimeDig can then pick it as a free entry.
    /// </summary>
    void HideZombieDig(UnityEngine.GameObject dig)
    {
        lock (zombieDigList)
        {
            if (zombieDigRoot == null)
            {
                zombieDigRoot = new UnityEngine.GameObject("ZombieDigRoot");
                zombieDigRoot.transform.parent = objRoot;
            }
            dig.transform.parent = zombieDigRoot.transform;
            dig.SetActive(false);
        }
    }

    /// <summary>
    /// Takes the first inactive pooled effect, or clones the template if none is free. The first
    /// call gets the inactive template itself. The effect is placed at z -2 under the slot and its
    /// BoneAnimation is returned; the result is null if the pool does not exist.
    /// </summary>
    BoneAnimation AddZobimeDig(Transform zombiePosition)
    {
        if (zombieDigList == null)
        {
            return null;
        }
        UnityEngine.GameObject dig = zombieDigList.Find((UnityEngine.GameObject go)=> 
        {
            return !go.activeSelf;
        });
        if (dig == null)
        {
            dig = UnityEngine.Object.Instantiate(zombieDig) as UnityEngine.GameObject;
            if (dig != null)
            {
                zombieDigList.Add(dig);
            }
        }

        if (dig != null)
        {
            dig.SetActive(true);
            dig.transform.parent = zombiePosition;
            dig.transform.localPosition = new Vector3(0, 0, -2.0f);
            dig.transform.localScale = Vector3.one;
            BoneAnimation digAnimation = dig.GetComponentInChildren<BoneAnimation>();
            return digAnimation;
        }
        return null;
    }//end.

    /// <summary>
    /// Clones the hidden boss sign, parents it to the zombie and puts it on the collider's top
    /// edge. For a center y of 40 and size y of 80 the sign sits at y 80, at z 0, drawn at half its
    /// pixel-perfect size.
    /// </summary>
    void AddBossSprite(Transform zombieRoot, Vector3 center ,Vector3 size)
    {
        if (bossSprite != null)
        {
            UnityEngine.GameObject bossSign = UnityEngine.Object.Instantiate(bossSprite.gameObject) as UnityEngine.GameObject;
            if (bossSign != null)
            {
                bossSign.SetActive(true);
                bossSign.transform.localScale = Vector3.one;
                bossSign.transform.parent = zombieRoot;
                bossSign.transform.localPosition = new Vector3(center.x, center.y + size.y / 2, 0f);
                bossSign.GetComponent<UISprite>().MakePixelPerfect();
                bossSign.transform.localScale *= 0.5f;
            }
        }
    }
   
    /// <summary>
    /// Queues a callback that DelayEventsHandle runs once the given number of seconds of frame time
    /// has passed.
    /// </summary>
    void WaitToDo(float time , System.Action toDoEvent)
    {
        delayEvents.Add(new DelayPrameter(time,toDoEvent));       
    }//end.

    /// <summary>
    /// Plays the dig effect, shows the zombie at 0.6 s and returns the dig effect to the pool at
    /// 1.0 s. The appear step also registers HP, builds the HP bar, collider, boss sign and tap
    /// handlers, and may start the tutorial.
    /// </summary>
    void PlayZombieAppearAnimation(UnityEngine.GameObject zombieRoot, JewelMineZombiesInfo zombiesInfo, BoneAnimation zombieDigAnimation)
    {
        if (zombieRoot != null && zombieDigAnimation != null)
        {
            zombieDigAnimation.Play();
            
            WaitToDo(1.0f, delegate
            {
                if (zombieDigAnimation != null && zombieDigAnimation.transform.parent != null)
                {
                    HideZombieDig(zombieDigAnimation.transform.parent.gameObject);
                }
            });

            WaitToDo(0.6f, delegate
            {
                zombieRoot.SetActive(true);
                // The zombie starts 85 units below its slot. TransformPoint uses the zombie's own
                // transform, so it rises 10 local units in world terms over 0.5 s.
                zombieRoot.transform.localPosition = new Vector3(0f, -85f, 0f);
                iTween.MoveTo(zombieRoot, zombieRoot.transform.TransformPoint(new Vector3(0f, 10f, 0f)), 0.5f);
                if (zombieMaxHps == null)
                {
                    zombieMaxHps = new Dictionary<UnityEngine.GameObject, int>();
                }
                if (zombieHps == null)
                {
                    zombieHps = new Dictionary<UnityEngine.GameObject, int>();
                }
                zombieMaxHps.Add(zombieRoot, UnityUtilty.ConvertData<int>(zombiesInfo.maxHp));
                zombieHps.Add(zombieRoot, UnityUtilty.ConvertData<int>(zombiesInfo.hp));

                // Special zombies get a wider bar (1.0 by 0.8 of the base size) and later a boss
                // sign; others use 0.6 by 0.6.
                if (zombiesInfo.isSpecial == 1)
                {
                    SetHPBar(zombieHps[zombieRoot], zombieMaxHps[zombieRoot], zombieRoot.transform, new Vector2(1.0f, 0.8f), false);
                }
                else
                {
                    SetHPBar(zombieHps[zombieRoot], zombieMaxHps[zombieRoot], zombieRoot.transform, new Vector2(0.6f, 0.6f), false);
                }

                // The tutorial starts on the zombie whose name ends in "_" plus the helper value,
                // that is, the one whose id equals helper. Taps are enabled only from this point.
                if (jewelMineTutorial != null && zombieRoot.name.EndsWith("_" + jewelMineGateInfo.helper))
                {
                    jewelMineTutorial.ShowTutorialStep1(zombieRoot.transform, UnityUtilty.ConvertData<int>(jewelMineGateInfo.helper));
                    isReady = true;
                }

                HideWindowCollider();
                // An existing collider is reused, or one is added. Its shape comes from
                // colliderCenter and colliderSide when the control component exists; otherwise it
                // is half the skinned mesh's local bounds. Bounds of size (2,4,1) and center
                // (0,2,0) give size (1,2,0.5) and center (0,1,0).
                BoxCollider zombieColider = zombieRoot.collider as BoxCollider;
                if (zombieColider == null)
                {
                    zombieColider = zombieRoot.AddComponent<BoxCollider>();
                }
                PVZ_organisms_ctrl pvz_organtisms_ctl = zombieRoot.GetComponent<PVZ_organisms_ctrl>();

                if (zombieColider != null)
                {
                    if (pvz_organtisms_ctl != null)
                    {
                        zombieColider.center = pvz_organtisms_ctl.colliderCenter;
                        zombieColider.size = pvz_organtisms_ctl.colliderSide;
                    }
                    else
                    {
                        Bounds zombieBounds = zombieRoot.GetComponentInChildren<SkinnedMeshRenderer>().localBounds;
                        zombieColider.size = zombieBounds.size * 0.5f;
                        zombieColider.center = 0.5f * zombieBounds.center;
                    }
                    if (zombiesInfo.isSpecial == 1)
                    {
                        AddBossSprite(zombieRoot.transform, zombieColider.center, zombieColider.size);
                    }
                }      
                    // Tap handlers are attached last, after the collider exists.
                    InitZombieBeatEvent(zombieRoot);               
                }
           );
        }
    }//end.

    /// <summary>
    /// On press the reticle is shown, but only if no beat is in progress; on release it is always
    /// hidden. A click starts a beat only when the window is ready, no beat is running and attacks
    /// remain. The attack count itself is lowered later, in BeatZombieHandle, once the server
    /// answers.
    /// </summary>
    void InitZombieBeatEvent(UnityEngine.GameObject zombieRoot)
    {
        UIEventListener.Get(zombieRoot).onPress = delegate(UnityEngine.GameObject go, bool isPress)
        {
            if (isReady)
            {
                pressZombie = go;
                if (isPress)
                {
                    if (currentBeatZombineRoot == null)
                    {
                        ShowZombieAimTarget(isPress);
                    }
                }
                else
                {
                    ShowZombieAimTarget(isPress);
                }
            }
        };
        UIEventListener.Get(zombieRoot).onClick = delegate(UnityEngine.GameObject go)
        {
            // A beat already running, or a tutorial not yet ready, ignores the click entirely.
            if (currentBeatZombineRoot != null || !isReady)
            {
                return;
            }
            if (jewelMineGateInfo != null)
            {
                if (isHandleBeat)
                {
                    UnityEngine.Debug.LogError(".....");
                    return;
                }

                if (UnityUtilty.ConvertData<int>(leftAttackTime) > 0)
                {
                    // Both flags are set before the request, so more clicks during the network
                    // round trip are ignored.
                    isHandleBeat = true;
                    currentBeatZombineRoot = zombieRoot;
                    if (jewelMineTutorial != null)
                    {
                        JewelMineZombieBeatInfo zombieBeatTutorialInfo = null;
                        if (jewelMineGateInfo.helper == 2)
                        {
                            beatZombieCount = 2;
                        }
                        else
                        {
                            beatZombieCount++;
                        }
                        jewelMineTutorial.BeatZombie(beatZombieCount, out zombieBeatTutorialInfo);
                    }
                    // Sends the zombie id, taken from the second part of the name, to the server;
                    // the response goes to BeatZombieHandle after the hit sound.
                    jewelMineControl.RequestBeatZombieInfo(GetPicIdOrZombieIdByName(zombieRoot.name, 1), delegate(object obj)
                    {
                        GameManager.GetInstance().AudioManager.AddSound("hit_near");
                        BeatZombieHandle(obj as NetRequestNode);
                    });

                    
                }
                else
                {
                    ShowNotEnoughMessage();
                }
            }
            else
            {
                currentBeatZombineRoot = null;
            }
            
        };
    }//end:InitZombieBeatEvent();


    /// <summary>
    /// The price is 10 per attack, so countNow 3 gives a message with 30 money and 3 attacks.
    /// </summary>
    public string GetInfoBuyChallegeTimeForBeatZombie(int countNow)
    {        
       return GetHintMessage(countNow * 10, countNow);
    }


    /// <summary>
    /// Inserts the two localized values into the not-enough-attacks template, each wrapped in NGUI
    /// color markup that switches to red and back to grey.
    /// </summary>
    private string GetHintMessage(int moneyCount,int numberCount)
    {
        string moneyCountTag = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_moneyTag", moneyCount.ToString());
        string numberCountTag = GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_numberTag", numberCount.ToString());
       
        moneyCountTag = "[ff0000]" + moneyCountTag + "[3f3f3f]";
        numberCountTag = "[ff0000]"+numberCountTag+"[3f3f3f]";

        return GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_NotEnoughAttackCount", moneyCountTag,numberCountTag);       
    }

    /// <summary>
    /// When purchases remain, canBuyCount is capped by the player's currency divided by 10; with 35
    /// currency and 5 purchases left it becomes 3. The buy dialog then opens with that maximum and
    /// a price of 10 per attack. Confirming sends the count to the server, and the answer goes to
    /// UpdateAttackTime. A count of zero shows an error banner; a negative count does nothing.
    /// </summary>
    void ShowNotEnoughMessage()
    {
        if (canBuyCount > 0)
        {
            decimal maxCanBuyCanCount = GameManager.GetInstance().PlayerManager.playerInfo.RMB_count / 10;
            if (maxCanBuyCanCount < canBuyCount)
            {
                // The cap writes back to the field, so the lower limit stays in effect for later
                // dialogs.
                canBuyCount = (int)maxCanBuyCanCount;
            }
            Texture2D coinIcon = GameManager.GetInstance().ToolManager.GetIconByToolID(6);
            string title =  GameManager.GetInstance().LanguageManager.GetLanguageByName("@ChallengeTimes");

            OptionDialogWindow dialogWindow = GameManager.GetInstance().NGUIManager.OpenWindow<OptionDialogWindow>("OptionDialogWindow");     
            dialogWindow.OnCountChangeEvent += delegate(int count) 
            {
                buyBeatTimeCount = count;     
            };

            dialogWindow.OnClickSureEvent += delegate(int count) 
            {
                buyBeatTimeCount = count;
                jewelMineControl.RequestAddBeatCount(count, delegate(object obj)
                {
                    UpdateAttackTime(obj as NetRequestNode);
                });
            };
            dialogWindow.InitOptionDialogWindow(OptionDialogWindowUseType.UseForBuying, title, canBuyCount, 1, 1, MoneyType.GoldRoll, 10,coinIcon);
        }
        else if (canBuyCount == 0)
        {
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_buyCountNotEnough"));
        }       
    }//end:ShowNotEnoughMessage();



    /// <summary>
    /// Parses the beat result; a missing or unparsable result clears both beat flags so the player
    /// can tap again. On success the timeline for multiple 2 is: critical effect at 0 s, gem fall
    /// at 1.5 s, reward window at 2.7 s, and taps re-enabled at 3.7 s. For multiple 1 the gem fall
    /// starts at 0.8 s instead.
    /// </summary>
    void BeatZombieHandle(NetRequestNode netNode)
    {
        JewelMineZombieBeatInfo zombieBeatInfo = null;
        if (!string.IsNullOrEmpty(netNode.netNode.text))
        {
            try
            {
                zombieBeatInfo = JsonMapper.ToObject<JewelMineZombieBeatInfo>(netNode.netNode.text);
            }
            catch (Exception e)
            {
                pvz_monobase.print(e.Message);
            }
        }

        if (zombieBeatInfo == null)
        {
            isHandleBeat = false;
            currentBeatZombineRoot = null;
            return;
        }

        BeatZombieUpdateUI(zombieBeatInfo);

        // All later delayed steps read currentBeatZombineRoot, which stays set until
        // DelayToRecoverBeatZombie clears it after the reward step.
        if (currentBeatZombineRoot != null && leftAttackTime > 0)
        {
            leftAttackTime--;          
            SetLeftAttackTime(leftAttackTime);

            //播放暴击动画
            int multibleTime = UnityUtilty.ConvertData<int>(zombieBeatInfo.multiple);
            int animationIndex = GetAnimationIndex(multibleTime);
            PlayBaojiAnimation(animationIndex, multibleTime, currentBeatZombineRoot.transform);
       
            float delayTimeForDiggemstone = 1.5f;
            if (animationIndex == 0)
            {
                delayTimeForDiggemstone = 0.8f;
            }
            WaitToDo(delayTimeForDiggemstone, delegate
            {
                // The cached effect is hidden with a zero scale instead of being deactivated;
                // PlayBaojiAnimation sets the scale back to one when reusing it.
                baoJiAnimation[animationIndex].transform.localScale = UnityUtilty.GetVector3Zero();
                PlayGemStoneFallingAnimation(animationIndex, multibleTime, currentBeatZombineRoot.transform);

                WaitToDo(1.2f, delegate
                {
                    fallGemStoneAnimation[animationIndex].transform.localScale = UnityUtilty.GetVector3Zero();
                    ShowBeatZombieReward(zombieBeatInfo.beatReward, zombieBeatInfo);
                    if (zombieBeatInfo.isDeath == 1)
                    {
                        // The destroyed zombie stays as a key in the HP dictionaries. Unity's null
                        // check makes such keys compare equal to null, which the tutorial loop in
                        // SetRewardWindowCloseEvent checks for.
                        UnityEngine.Object.Destroy(currentBeatZombineRoot);
                    }                  
                    DelayToRecoverBeatZombie();

                });
            });            
        }      
    }//end:BeatZombieHandle();

    /// <summary>
    /// Clears the beat flags one second later, after the reward window has opened, so the next tap
    /// can start.
    /// </summary>
    void DelayToRecoverBeatZombie()
    {
        WaitToDo(1.0f,delegate
        {
            isHandleBeat = false;
            currentBeatZombineRoot = null;
        });
    }

    /// <summary>
    /// When the reward window closes: with no attacks left the purchase flow opens, the critical
    /// and level bars tween to the server's new values, tutorial step 3 runs, and on level-up the
    /// gate-pass animation starts one second later.
    /// </summary>
    void SetRewardWindowCloseEvent(RewardWindow awardWindow,JewelMineZombieBeatInfo zombieBeatInfo)
    {
        awardWindow.OnWindowCloseEvent += delegate()
        {
            if (leftAttackTime == 0)
            {
                ShowNotEnoughMessage();
            }

            SetCurrentBaojiProbability(UnityUtilty.ConvertData<int>(zombieBeatInfo.probability),true);
            SetCurrentLevelRate(UnityUtilty.ConvertData<int>(zombieBeatInfo.rate), true);
            
            if (jewelMineTutorial != null && OkButton != null)
            {

                // After the first tutorial beat, step 3 points at each living zombie whose name
                // contains "_2"; on later beats it gets no zombie.
                if (beatZombieCount == 1)
                {
                    foreach (UnityEngine.GameObject zombieBone in zombieHps.Keys)
                    {
                        if (zombieBone != null && zombieBone.name.Contains("_2"))
                        {
                            jewelMineTutorial.ShowTutorialStep3(OkButton, zombieBone.transform, beatZombieCount);
                        }
                    }
                }
                else
                {
                    jewelMineTutorial.ShowTutorialStep3(OkButton, null, beatZombieCount);
                }
            }

            if (zombieBeatInfo.isLevelUp == 1)            
            {
                waitToPlay(1.0f, delegate()
                {
                    // The level passed is still the current gate's level, because the next gate's
                    // info is requested only after the pass window closes.
                    PlayPassGateAnimation(zombieBeatInfo.upReward, UnityUtilty.ConvertData<int>(jewelMineGateInfo.level));
                });
            }
        };
    }

    /// <summary>
    /// Each reward is added to the local warehouse before the reward window shows the list. The
    /// close handler is attached before the window is filled.
    /// </summary>
    void ShowBeatZombieReward(List<RewardToolInfo> beatZombieRewardList, JewelMineZombieBeatInfo zombieBeatInfo)
    {
        RewardWindow awardWindow = GameManager.GetInstance().NGUIManager.OpenWindow<RewardWindow>("RewardWindow");
        if (awardWindow != null)
        {
            SetRewardWindowCloseEvent(awardWindow, zombieBeatInfo);
            awardWindow.SetFatherWindow(this);

            foreach (RewardToolInfo rewardInfo in beatZombieRewardList)
            {
                GameManager.GetInstance().WareHouseManager.AddTool(rewardInfo.id, rewardInfo.amount);
            }
            awardWindow.InitRewadWindow(beatZombieRewardList, null,true);

            if (jewelMineTutorial != null && awardWindow != null)
            {
                jewelMineTutorial.ShowTutorialStep2(awardWindow);            
            }
        }
    }

    /// <summary>
    /// Loads and caches the gate-pass effect on first use with autoplay off, then plays it and
    /// schedules the pass reward window. Nothing happens if the prefab cannot be loaded.
    /// </summary>
    void PlayPassGateAnimation(List<RewardToolInfo> passGateRewardList, int currentlevel)
    {
        if (passGateAnimation == null)
        {
            UnityEngine.GameObject passGateSource = Resources.Load(jewelMineEffectPath+"PassGate") as UnityEngine.GameObject;
            if (passGateSource != null)
            {
                UnityEngine.GameObject passGateEffect = UnityEngine.Object.Instantiate(passGateSource) as UnityEngine.GameObject;
                if (passGateEffect != null)
                {
                    passGateEffect.transform.parent = objRoot;
                    passGateEffect.transform.localPosition = Vector3.zero;
                    passGateEffect.transform.localScale = Vector3.one;
                    passGateAnimation = passGateEffect.GetComponentInChildren<BoneAnimation>();
                    if (passGateAnimation != null)
                    {
                        passGateAnimation.playAutomatically = false;
                    }
                }
            }
        }

        if (passGateAnimation != null)
        {           
            passGateAnimation.Play();
            OpenPassGateRewardWindow(currentlevel, passGateRewardList);          
        }        
        
    }//end:PlayPassGateAnimation();

    /// <summary>
    /// After 1.2 s the pass effect's renderer is hidden and the pass-level window opens. Its close
    /// button hides that window and, one second later, starts the next-zombies sequence; the
    /// assignment replaces any earlier click handler.
    /// </summary>
    void OpenPassGateRewardWindow(int currentlevel, List<RewardToolInfo> passGateRewardList)
    {
        waitToPlay(1.2f, delegate()
        {
            passGateAnimation.renderer.enabled = false;
            JewelMinePassLevelWindow passGateWindow = GameManager.GetInstance().NGUIManager.OpenWindow<JewelMinePassLevelWindow>("JewelMinePassLevelWindow");
            if (passGateWindow != null)
            {
                passGateWindow.transform.localScale = Vector3.one;
                passGateWindow.SetAwardInfo(currentlevel, passGateRewardList);
                passGateWindow.SetFatherWindow(this);

                if (passGateWindow.CloseButton != null)
                {
                    UIEventListener.Get(passGateWindow.CloseButton.gameObject).onClick = delegate(UnityEngine.GameObject obj)
                    {                       
                        passGateWindow.HideWindow(true);

                        waitToPlay(1f, delegate
                        {
                            PlayNextZombiesComingAnimation();
                        });

                    };
                }
            }
        });       
    }

    /// <summary>
    /// Shows the cached zombies-coming effect for one second, hides it, then requests the next
    /// gate's info. The response goes back through SetJewelMineGateInfor, which re-runs
    /// InitJewelMineWindow while Init itself is skipped.
    /// </summary>
    void PlayNextZombiesComingAnimation()
    {
        if (zombieComing == null)
        {
            UnityEngine.GameObject zombieComingSource = Resources.Load(jewelMineEffectPath+"zombieComing") as UnityEngine.GameObject;
            if (zombieComingSource != null)
            {
                UnityEngine.GameObject zombieComingEffect = UnityEngine.Object.Instantiate(zombieComingSource) as UnityEngine.GameObject;
                if (zombieComingEffect != null)
                {
                    zombieComingEffect.transform.parent = objRoot;
                    zombieComingEffect.transform.localScale = Vector3.one;
                    zombieComingEffect.transform.localPosition = Vector3.zero;
                    zombieComing = zombieComingEffect.GetComponentInChildren<BoneAnimation>();
                    zombieComing.playAutomatically = false;

                    zombieComing.renderer.enabled = false;
                }
            }
        }
        if (zombieComing != null)
        {
            zombieComing.renderer.enabled = true;
            zombieComing.Play();
            //播放下一轮僵尸到来的动画，结束后请求服务器获取下一关信息
            waitToPlay(1.0f, delegate()
            {
                zombieComing.renderer.enabled = false;
                jewelMineControl.RequestGetGateInfo(false, delegate(object obj)
                {
                    SetJewelMineGateInfor(jewelMineControl, obj as NetRequestNode);
                });
            });
        }
    }//end:PlayNextZombiesComingAnimation();

    /// <summary>
    /// Splits a name of the form picid_id: index 0 returns the picid, any other index returns the
    /// id. For "12_305" that is 12 or 305. int.Parse throws if the part is not numeric.
    /// </summary>
    int GetPicIdOrZombieIdByName(string zombieGameObjectName,int index)
    {
        string[] zombiesInfo = zombieGameObjectName.Split(new char[] { '_' });
        if (index == 0)
        {
            return int.Parse(zombiesInfo[0]);
        }
        return int.Parse(zombiesInfo[1]);
    }

    /// <summary>
    /// When an attack remains, BeatZombieHandle replaces the counter shown here with its own
    /// SetLeftAttackTime call. The HP part runs only for a zombie whose picid is in zombiesList.
    /// </summary>
    void BeatZombieUpdateUI(JewelMineZombieBeatInfo beatZombieInfor)
    {
        if (UnityUtilty.ConvertData<int>(beatZombieInfor.isFirst) == 1)
        {
            SetLeftAttackTime(leftAttackTime + 3);
        }
        else
        {
            SetLeftAttackTime(1);
        }

        if (jewelMineGateInfo != null && zombiesList != null && zombiesList.ContainsKey(GetPicIdOrZombieIdByName(currentBeatZombineRoot.name, 0)))
        {

            // HP drops by one per beat and never below zero. With max 4 and HP going from 3 to 2,
            // the bar tweens from 0.75 to 0.5.
            if (zombieHps.ContainsKey(currentBeatZombineRoot) && zombieHps[currentBeatZombineRoot] > 0)
            {
                zombieHps[currentBeatZombineRoot] -= 1;
            }
           
            SetHPBar(zombieHps[currentBeatZombineRoot], zombieMaxHps[currentBeatZombineRoot], currentBeatZombineRoot.transform, Vector2.one, true);
        }
    }//end:BeatZombieUpdateUI();

    /// <summary>
    /// Same delay queue as WaitToDo, under the name used for animation timing.
    /// </summary>
    void waitToPlay(float timeLength , System.Action onfinishAnimation)
    {
        WaitToDo(timeLength, onfinishAnimation);
    }
    
    IEnumerator waitToDo (float timeLength,BoneAnimationFinishEvent onfinishAnimation) 
    {
         yield return new WaitForSeconds(timeLength);
        if (onfinishAnimation != null)
        {
            onfinishAnimation();
        }
    }//end.
    
    /// <summary>
    /// Maps critical multiples 1, 2, 4 and 8 to slots 0 to 3, so 4 gives 2. Any other multiple
    /// falls back to slot 0.
    /// </summary>
    int GetAnimationIndex(int level)
    {
        int returnIndex = 0;
        switch (level)
        {
            case 1:
                {
                    returnIndex = 0;
                }
                break;
            case 2:
                {
                    returnIndex = 1;

                }
                break;
            case 4:
                {
                    returnIndex = 2;
                }
                break;
            case 8:
                {
                    returnIndex = 3;
                }
                break;
            default:
                break;
        }
        return returnIndex;
    }

    /// <summary>
    /// Loads "Baoji" plus the multiple into the slot if it is empty, set to play once and not on
    /// its own. It then moves the effect's parent under the zombie at a per-multiple height and z
    /// -500. An unknown multiple, such as 3, uses slot 0: it loads "Baoji3" only if that slot is
    /// still empty, and otherwise reuses whatever is cached there.
    /// </summary>
    void PlayBaojiAnimation(int index, int level,Transform playPlace)
    {
        if (baoJiAnimation == null)
        {
            baoJiAnimation = new BoneAnimation[4];
        }

        if (baoJiAnimation[index] == null)
        {
            string baojiPath = jewelMineEffectPath+"Baoji" + level;
            UnityEngine.GameObject baojiSource = Resources.Load(baojiPath) as UnityEngine.GameObject;
            if (baojiSource != null)
            {
                UnityEngine.GameObject baojiEffect = UnityEngine.Object.Instantiate(baojiSource) as UnityEngine.GameObject;               
                if (baojiEffect != null)
                {                  
                    BoneAnimation baojiBoneAnimation = baojiEffect.GetComponentInChildren<BoneAnimation>();
                    baojiBoneAnimation.playAutomatically = false;
                    baojiBoneAnimation.animation.wrapMode = WrapMode.Once;
                    baoJiAnimation[index] = baojiBoneAnimation;
                }
            }
        }

        if (baoJiAnimation[index] != null)
        {
            // The parent of the BoneAnimation object is what gets moved and scaled, while the
            // animation's own scale is reset to one below; this is what undoes the zero scale set
            // after the last play.
            baoJiAnimation[index].transform.parent.parent = playPlace;
            baoJiAnimation[index].transform.parent.localScale = Vector3.one;

            switch (level)
            {
                case 1:
                    {
                        baoJiAnimation[index].transform.parent.localPosition = new Vector3(0f, 100f, -500f);
                    }
                    break;
                case 2:
                    {
                        baoJiAnimation[index].transform.parent.localPosition = new Vector3(0f,0f, -500f);
                    }
                    break;
                case 4:
                    {
                        baoJiAnimation[index].transform.parent.localPosition = new Vector3(0f, -50f, -500f);
                    }
                    break;
                case 8:
                    {
                        baoJiAnimation[index].transform.parent.localPosition = new Vector3(0f, 130f, -500f);
                    }
                    break;
                default:
                    break;
            }
            baoJiAnimation[index].transform.localScale = Vector3.one;
            baoJiAnimation[index].Play();
        }

    }//end:PlayBaojiAnimation();

    /// <summary>
    /// Works like PlayBaojiAnimation for the "GemStoneFalling" prefabs, but every multiple is
    /// placed at y 50, z -500, with its parent scaled up three times.
    /// </summary>
    void PlayGemStoneFallingAnimation(int index, int level, Transform fallingPlace)
    {
        if (fallGemStoneAnimation == null)
        {
            fallGemStoneAnimation = new BoneAnimation[4];
        }

        if (fallGemStoneAnimation[index] == null)
        {
            string fallingAnimationPath = jewelMineEffectPath+"GemStoneFalling" + level;
            UnityEngine.GameObject gemStonesFallingSource = Resources.Load(fallingAnimationPath) as UnityEngine.GameObject;
            if (gemStonesFallingSource != null)
            {
                UnityEngine.GameObject gemstonesFalloffAnimationSource = UnityEngine.Object.Instantiate(gemStonesFallingSource) as UnityEngine.GameObject;
                if (gemstonesFalloffAnimationSource != null)
                {
                    BoneAnimation gemsFallingAnimation = gemstonesFalloffAnimationSource.GetComponentInChildren<BoneAnimation>();
                    gemsFallingAnimation.playAutomatically = false;
                    gemsFallingAnimation.animation.wrapMode = WrapMode.Once;
                    fallGemStoneAnimation[index] = gemsFallingAnimation;
                }
            }
        }
        if (fallGemStoneAnimation[index] != null)
        {
            fallGemStoneAnimation[index].transform.parent.parent = fallingPlace;
            fallGemStoneAnimation[index].transform.parent.localScale = Vector3.one * 3f;
            fallGemStoneAnimation[index].transform.parent.localPosition = new Vector3(0, 50f, -500f);
            fallGemStoneAnimation[index].transform.localScale = Vector3.one;
            fallGemStoneAnimation[index].Play();
        }
    }//end:PlayGemStoneFallingAnimation();

    /// <summary>
    /// Each frame while the reticle is active, a ray is cast from the UI camera through the
    /// pointer. If it hits nothing, or hits something other than the pressed zombie, the reticle is
    /// hidden. The reticle then moves to the pointer with its local z flattened to 0.
    /// </summary>
    void HandleBeatZombie()
    {
        if (updateAimTarget && aimTarget != null && pressZombie != null)
        {
            RaycastHit rayCasthit;
            Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out rayCasthit))
            {
                if (rayCasthit.collider.gameObject != pressZombie)
                {
                    ShowZombieAimTarget(false);
                    pressZombie = null;
                }
            }
            else
            {
                ShowZombieAimTarget(false);
                pressZombie = null;
            }

            aimTarget.transform.position = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
            aimTarget.transform.localPosition = new Vector3(aimTarget.transform.localPosition.x, aimTarget.transform.localPosition.y, 0f);
        }
    }//end:HandleBeatZombie();

    /// <summary>
    /// Counts each entry down by the frame time and fires those at or below zero, then removes the
    /// fired entries in a second pass. Callbacks may queue new entries: they are added past the
    /// loop's start index, so they are first checked next frame, and a delay of 0 fires one frame
    /// later.
    /// </summary>
    void DelayEventsHandle()
    {
        if (delayEvents != null)
        {
            for (int i = delayEvents.Count - 1; i >= 0; i--)
            {
                if (delayEvents[i].DelayTime > 0.0f)
                {
                    delayEvents[i].DelayTime -= Time.deltaTime;
                }

                if (delayEvents[i].DelayTime <= 0.0f)
                {
                    delayEvents[i].DelayEventHandle();
                    delayEvents[i].isOver = true;
                }
            }

            for (int i = delayEvents.Count - 1; i >= 0; i--)
            {
                if (delayEvents[i].isOver)
                {
                    delayEvents.RemoveAt(i);
                }
            }
        }
    }//end.

    /// <summary>
    /// Pointer tracking runs before the delay queue in each frame.
    /// </summary>
    protected override void DoUpdate()
    {
        base.DoUpdate();

        HandleBeatZombie();

        DelayEventsHandle();
    }//end:DoUpdate();

    /// <summary>
    /// Hiding also stops pointer tracking and forgets the pressed zombie; the reticle object itself
    /// stays active either way.
    /// </summary>
    void ShowZombieAimTarget(bool isVisible)
    {
        if (aimTarget != null)
        {
            if (isVisible)
            {
                updateAimTarget = true;
                aimTarget.GetComponent<UISprite>().alpha = 1f;
            }
            else
            {
                updateAimTarget = false;
                pressZombie = null;
                aimTarget.GetComponent<UISprite>().alpha = 0f;
            }
        }
    }

    /// <summary>
    /// In create mode, a zombie with max HP 1 gets the small bar and one with max HP above 1 gets
    /// the large bar; zero or less gets none. The bar is scaled 0.7 times sizeRate, so a boss gets
    /// (0.7, 0.56, 1), and it is registered per zombie with the value hp divided by max. In update
    /// mode it tweens the bar instead.
    /// </summary>
    void SetHPBar(int currentHp, int maxHp, Transform hpBarParentTransform, Vector2 sizeRate,bool isUpdate)
    {
        if (!isUpdate)
        {
            if (hpBarParentTransform != null)
            {
                UnityEngine.GameObject hpBarGameObject = null;

                if (maxHp == 1 && smallHpBar != null)
                {
                    hpBarGameObject = UnityEngine.Object.Instantiate(smallHpBar.gameObject) as UnityEngine.GameObject;
                }
                else if (maxHp > 1 && largeHpBar != null)
                {
                    hpBarGameObject = UnityEngine.Object.Instantiate(largeHpBar.gameObject) as UnityEngine.GameObject;
                }

                if (hpBarGameObject != null)
                {
                    hpBarGameObject.SetActive(true);
                    hpBarGameObject.transform.parent = hpBarParentTransform;
                    hpBarGameObject.transform.localPosition = -10f * Vector3.forward;
                    hpBarGameObject.transform.localScale = Vector3.one * 0.7f;
                    hpBarGameObject.transform.localScale = new UnityEngine.Vector3(hpBarGameObject.transform.localScale.x * sizeRate.x, hpBarGameObject.transform.localScale.y*sizeRate.y, 1f);
                    UISlider hpScrollBar = hpBarGameObject.GetComponentInChildren<UISlider>();
                    if (hpScrollBar != null)
                    {
                        if (zombieHpBars == null)
                        {
                            zombieHpBars = new Dictionary<UnityEngine.GameObject, UISlider>();
                        }
                        // Dictionary.Add throws if the zombie already has a bar, so create mode
                        // must run once per zombie root.
                        zombieHpBars.Add(hpBarParentTransform.gameObject, hpScrollBar);
                        hpScrollBar.sliderValue = currentHp * 1.0f / maxHp;
                    }
                }
            }
        }
        else
        {           
            // The start value assumes HP has just been lowered by one, as BeatZombieUpdateUI does
            // right before this call.
            float currentHpValueFrom = (zombieHps[hpBarParentTransform.gameObject] + 1) * 1f / zombieMaxHps[hpBarParentTransform.gameObject] ;
            float currentHpValueTo = zombieHps[hpBarParentTransform.gameObject] * 1f / zombieMaxHps[hpBarParentTransform.gameObject];
            // iTween calls ChangeHpScrollBar and OnFinishChangeHp by name as messages on this
            // window's GameObject, so those method names must not change.
            iTween.ValueTo(gameObject, iTween.Hash("from", currentHpValueFrom, "to", currentHpValueTo, "onupdate", "ChangeHpScrollBar", "time", 1.0f, "oncomplete", "OnFinishChangeHp"));
        }
    }//end:SetHPBar();

    void OnFinishChangeHp()
    {

    }

    /// <summary>
    /// Writes to the bar of currentBeatZombineRoot, which stays set for the whole one-second tween
    /// because the beat sequence clears it only seconds later.
    /// </summary>
    void ChangeHpScrollBar(float value)
    {
        zombieHpBars[currentBeatZombineRoot].sliderValue = value;
    }

    /// <summary>
    /// Tween callback for the critical bar. It also shows the rounded percentage, so 0.456 displays
    /// 46.
    /// </summary>
    void UpdateBaoJiSliderValue(float value)
    {
        if (baojiProgressBar != null)
        {
            baojiProgressBar.sliderValue = value;
        }
        ShowPercentage(Mathf.RoundToInt(value * 100),baoJiPercentNumbers);
    }

    /// <summary>
    /// The value is a percentage: 35 sets the bar to 0.35. With isUpdate it tweens from the bar's
    /// current value over one second, and the digits follow through UpdateBaoJiSliderValue.
    /// </summary>
    void SetCurrentBaojiProbability(int currentValue,bool isUpdate)
    {
        if (baojiProgressBar != null)
        {
            if (isUpdate)
            {
                iTween.ValueTo(gameObject, iTween.Hash("from", baojiProgressBar.sliderValue, "to", currentValue*0.01f, "onupdate", "UpdateBaoJiSliderValue", "time", 1.0f));
            }
            else
            {
                ShowPercentage(currentValue, baoJiPercentNumbers);
                baojiProgressBar.sliderValue = currentValue*0.01f;
            }
        }
    }

    /// <summary>
    /// Tween callback for the gate-completion bar, showing the rounded percentage in the level
    /// digits.
    /// </summary>
    void UpdateLevelRateValue(float value)
    {
        if (gateProgressBar != null)
        {
            gateProgressBar.sliderValue = value;
        }
        ShowPercentage(Mathf.RoundToInt(value * 100), levelPercentNumbers);
    }

    /// <summary>
    /// Same percentage handling as SetCurrentBaojiProbability, applied to the gate-completion bar
    /// and its digits.
    /// </summary>
    void SetCurrentLevelRate(int currentValue, bool isUpdate)
    {
        if (gateProgressBar != null)
        {
            if (isUpdate)
            {
                iTween.ValueTo(gameObject, iTween.Hash("from", gateProgressBar.sliderValue, "to", currentValue * 0.01f, "onupdate", "UpdateLevelRateValue", "time", 1.0f));
            }
            else
            {
                ShowPercentage(currentValue, levelPercentNumbers);
                gateProgressBar.sliderValue = currentValue * 0.01f;
            }
        }
    }
    
    /// <summary>
    /// Hides the VIP button when the gate's maxMultiple is 8, the largest multiple in
    /// GetAnimationIndex; otherwise a click opens the VIP reward window. The handler is assigned,
    /// not added, so repeated gate loads do not stack it.
    /// </summary>
    void SetVipButton()
    {       
        if (jewelMineGateInfo.maxMultiple == 8)
        {
            if (vipButton != null)
            {
                vipButton.gameObject.SetActive(false);
            }
        }
        else
        {             
                if (vipButton != null)
                {
                    UIEventListener.Get(vipButton.gameObject).onClick = delegate(UnityEngine.GameObject go)
                    {
                        GameManager.GetInstance().AudioManager.AddSound("button_normal");
                        JewelMineVipRewardWindow vipRewardWindow = GameManager.GetInstance().NGUIManager.OpenWindow<JewelMineVipRewardWindow>("JewelMineVipRewardWindow");
                        if (vipRewardWindow != null)
                        {
                            vipRewardWindow.InitJewelMineVipRewardWindow();
                        }
                    };
                }      
        }
    }//end:SetVipButton();


    /// <summary>
    /// Builds digit sprite names, least significant first, with the "gate" or "n" prefix; values
    /// above 999 are clamped. For example, 305 gives gate5, gate0, gate3, and 0 gives one zero
    /// sprite.
    /// </summary>
    static List<string> GetImageNumberSpriteName(int num, bool isGateNumber)
    {
        List<string> imageSpriteNames = new List<string>();
        if (num > 999)
        {
            num = 999;
        }
        if (num == 0)
        {
            if (isGateNumber)
            {
                imageSpriteNames.Add("gate0");
            }
            else
            {
                imageSpriteNames.Add("n0");
            }
            return imageSpriteNames;
        }
        while (num != 0)
        {
            int bitNum = num % 10;

            if (isGateNumber)
            {
                imageSpriteNames.Add("gate" + bitNum);
            }
            else
            {
                imageSpriteNames.Add("n" + bitNum);
            }

            num /= 10;
        }
        return imageSpriteNames;
    }//end:GetImageNumberSpriteName();


    /// <summary>
    /// Shows numberRoot and hides the other root. It walks the list backwards so the most
    /// significant digit lands in Number1: 25 arrives as n5, n2 and becomes Number1 = n2, Number2 =
    /// n5. Each sprite is made pixel perfect and then scaled by sizeRatio.
    /// </summary>
    static void ShowImageNumber(UnityEngine.GameObject numberRoot, UnityEngine.GameObject otherNumberRoot, List<string> numberStr,float sizeRatio)
    {
        if (numberRoot == null || numberStr == null)
        {
            return;
        }

        numberRoot.SetActive(true);      
        if (otherNumberRoot != null)
        {
            otherNumberRoot.SetActive(false);
        }
        for (int index = numberStr.Count - 1, j = 0; index >= 0; index--, j++)
        {
            UISprite numberSprite = UnityUtilty.GetNGUIPart<UISprite>(numberRoot.transform, "Number" + (j + 1));
            if (numberSprite != null)
            {
                numberSprite.spriteName = numberStr[index];
                numberSprite.MakePixelPerfect();
                numberSprite.transform.localScale *= sizeRatio;
            }
        }
    }//end:ShowImageNumber();

    /// <summary>
    /// A zero with isShowZero false hides both roots. A number with more than one digit goes to
    /// twoNumberParent, and a single digit goes to oneNumberParent. A three-digit value also goes
    /// to the two-digit root, where a digit is skipped if no Number3 child is found.
    /// </summary>
    public static void SetGateNumber(UnityEngine.GameObject oneNumberParent, UnityEngine.GameObject twoNumberParent, int gateNumber,float sizeRatio,bool isGateNum,bool isShowZero = true)
    {
        if (gateNumber == 0 && !isShowZero)
        {
            oneNumberParent.SetActive(false);
            twoNumberParent.SetActive(false);
            return;
        }
        List<string> gateNumberSprites = GetImageNumberSpriteName(gateNumber, isGateNum);
        if (gateNumberSprites != null)
        {
            if (gateNumberSprites.Count > 1)
            {
                ShowImageNumber(twoNumberParent, oneNumberParent, gateNumberSprites, sizeRatio);
            }
            else
            {
                ShowImageNumber(oneNumberParent, twoNumberParent, gateNumberSprites,sizeRatio);
            }
        }
    }

    void SetLeftAttackTime(int leftTime)
    {
        // The second operand uses Unity's implicit bool conversion for objects, which is false for
        // a missing or destroyed transform.
        if (leftAttackTimeOneNumRoot != null && leftAttackTimeTwoNumRoot)
        {          
            // Uses the "n" digit sprites at 0.7 scale, and still shows 0 because isShowZero
            // defaults to true.
            SetGateNumber(leftAttackTimeOneNumRoot.gameObject, leftAttackTimeTwoNumRoot.gameObject, leftTime, 0.7f,false);            
        }
    }//end:SetLeftAttackTime();

    void SetMaxBaoJiCount(int baoJiCount)
    {
        if (maxBaojiTimeSprite != null)
        {
            // Picks a sprite by appending the count to "y", so a maximum multiple of 4 uses "y4".
            maxBaojiTimeSprite.spriteName = "y" + baoJiCount;
        }
    }//end:SetMaxBaoJiCount();

    /// <summary>
    /// Passes the gate's level reward to the tooltip component on the pass-gate button, if one is
    /// attached.
    /// </summary>
    void SetPassGateRewardTips(JewelMineGateInfo jewelMineGateInfo)
    {
        if (passGateButton != null)
        {
            JewelMinePassLevelRewardTips tipsInfo = passGateButton.GetComponent<JewelMinePassLevelRewardTips>();
            if (tipsInfo != null)
            {
                tipsInfo.SetJewelMinePassGateRewardTips(jewelMineGateInfo.levelReward);
            }
        }
    }


    /// <summary>
    /// Loads the dig effect once, parents it to objRoot and deactivates it when it has a
    /// BoneAnimation. It then seeds the pool with it, which is why the first AddZobimeDig call uses
    /// the template instance itself.
    /// </summary>
    void InitZombieDigBudAnimation()
    {
        if (zombieDig == null)
        {
            {
                UnityEngine.GameObject zombieDigSourece = Resources.Load(jewelMineEffectPath+"ZombieDig") as UnityEngine.GameObject;
                if (zombieDigSourece != null)
                {
                    zombieDig = UnityEngine.Object.Instantiate(zombieDigSourece) as UnityEngine.GameObject;
                    if (zombieDig != null)
                    {
                        zombieDig.transform.parent = objRoot;
                        zombieDig.transform.localScale = Vector3.one;
                        BoneAnimation digAnimation = zombieDig.GetComponentInChildren<BoneAnimation>();
                        if (digAnimation != null)
                        {
                            digAnimation.playAutomatically = false;
                            zombieDig.SetActive(false);
                        }
                        else
                        {
                            pvz_monobase.print("zombieDig bone is null.....");
                        }
                    }

                    zombieDigList = new List<UnityEngine.GameObject>();
                    zombieDigList.Add(zombieDig);
                }
                else
                {
                    pvz_monobase.print("zombie dig is null...");
                }
            }
        }
    }//end:InitZombieDigBudAnimation();

    /// <summary>
    /// A helper value of 3 means no tutorial, and taps are allowed at once. Any other value creates
    /// the tutorial once and keeps it across gate refreshes, leaving isReady to be set when the
    /// helper zombie appears.
    /// </summary>
    void AddNewPlayerTutourail()
    {
        if (jewelMineGateInfo.helper != 3)
        {
            if (jewelMineTutorial == null)
            {
                jewelMineTutorial = new PVZ_JewelMineTutorial();          
               
            }
        }
        else
        {
            jewelMineTutorial = null;
            isReady = true;
        }
    }//end:AddNewPlayerTutourail();


    /// <summary>
    /// Public entry point for each gate. It stores the controller for later requests, parses the
    /// response and initializes the window. A parse or setup exception is only logged, and the
    /// window keeps its previous state.
    /// </summary>
    public void SetJewelMineGateInfor(JewelMineControl control, NetRequestNode netRequest)
    {
        jewelMineControl = control;

        try
        {
            jewelMineGateInfo = JsonMapper.ToObject<JewelMineGateInfo>(netRequest.netNode.text);
            InitJewelMineWindow();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("exception:" + e.Message);
        }
    }

    /// <summary>
    /// Each call captures its own index, so every delayed callback loads its own zombie. It reads
    /// jewelMineGateInfo when it fires, not when it is queued.
    /// </summary>
    void DelayToLoadZombie(int index)
    {
        WaitToDo((0.5f * index), delegate
        {
            LoadZombine(jewelMineGateInfo.zombies[index], index);
        });
    }

    /// <summary>
    /// Applies a purchase only when the network check passes and the response has "count". It takes
    /// 10 currency per bought attack from the local balance and replaces leftAttackTime with the
    /// server's count. Buying 3 removes 30 currency and lowers canBuyCount from 5 to 2.
    /// </summary>
    public void UpdateAttackTime(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode) && netNode.JsonData.ContainsKey("count"))
        {
            GameManager.GetInstance().PlayerManager.playerInfo.RMB_count -= buyBeatTimeCount * 10;
            
            // The count may arrive as a JSON string or a number, and both forms are converted to
            // int.
            if ((int)netNode.JsonData["count"].Type == (int)JSONValueType.String)
            {
                leftAttackTime = UnityUtilty.ConvertData<int>(netNode.JsonData["count"].Str);
            }
            else if (netNode.JsonData["count"].Type == JSONValueType.Number)
            {
                leftAttackTime = (int)netNode.JsonData["count"].Number;
            }
            canBuyCount -= buyBeatTimeCount;
            SetLeftAttackTime(leftAttackTime);
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@JewelMine_buyCountScuess"));
        }
    }//end:UpdateAttackTime();

}//end class.

/*
 * Drives one battle unit through a turn-based attack, using a state machine held in plantState
 * whose setter runs a handler on each change. StartAttack stores the battle report and resolves
 * the target controllers from the report's defender ids, then sets the state. Attacking plays the
 * attack clip and, after attackTimePoint seconds, switches to AttackActionOver. That state either
 * resolves a melee hit at once (AttackType 2) or fires timed bullet volleys. Finished hits are
 * counted down in CheckAttackIsOver; at zero the unit resets to waitForAttack and the caller's end
 * callback runs. changeHP lowers HP, redraws the bars and can switch to dead, after which Update
 * destroys the object about a second later.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class PVZ_organisms_ctrl : pvz_monobase
{
    /// <summary>
    /// 站立时动画名字
    /// </summary>
    public string animStand = "Stand";
    /// <summary>
    /// 攻击时动画名字
    /// </summary>
    public string animAttack = "Attack";
    /// <summary>
    /// 攻击时刻
    /// </summary>
    public float attackTimePoint = 0.5f;

    /// <summary>
    /// Set by SetOrgInfo. Supplies HP, AttackType and AttackAmount, so it must be assigned before
    /// any attack or changeHP call.
    /// </summary>
    private OrganismsInfo orgInfo;
    /// <summary>
    /// When true, Update returns at once and PlayAttackAnimation does nothing, so no timer ever
    /// moves this unit on to AttackActionOver.
    /// </summary>
    public bool isIco = false;

    /// <summary>
    /// 植物状态
    /// </summary>
    private plant_state _plantState;

    public Material bodyMat;

    public Vector3 colliderSide = new Vector3(140, 180, 0);

    public Vector3 colliderCenter = new Vector3(0, 80, 0);

    /// <summary>
    /// 子弹
    /// </summary>
    public Vector2 bulletOffset = new Vector2(50, 40);

    /// <summary>
    /// Indexed by animAttack and animStand. Update calls it every frame unless isIco is set, so it
    /// must not be null on a battling unit.
    /// </summary>
    public SmoothMoves.BoneAnimation animObj;

    public float bulletDelay = 0.3f;

    /// <summary>
    /// The report for the current turn: set by StartAttack and cleared by TurnOverHandle. Its
    /// defenders[i] pairs with AttackTarget[i] by index.
    /// </summary>
    private BattleReportInfo battleInfo;

    public PVZ_bulletCtrl bullet;

    /// <summary>
    /// Number of volleys fired in the current ranged attack, compared against AttackAmount.
    /// </summary>
    private int nowbullet_num;

    /// <summary>
    /// Built by ChooseAttackTarget in the same order as battleInfo.defenders. It stays null until a
    /// report with defenders has been processed.
    /// </summary>
    private List<PVZ_organisms_ctrl> AttackTarget;

    /// <summary>
    /// 另一方攻击时的特效
    /// </summary>
	public GameObject OthersideEffect;

    public int othersideEff_X;

    public int othersideEff_Y = 60;

    /// <summary>
    /// 自己攻击时的特效
    /// </summary>
    public GameObject MyselfEffect;

    public int myselfEff_X;

    public int myselfEff_Y = 60;

    /// <summary>
    /// Home position. A melee attack moves the unit next to its target, and CloseFightHandle puts
    /// it back here.
    /// </summary>
    private Vector3 organismBattlePos;

    /// <summary>
    /// 战斗特效控制者
    /// </summary>
    public PVZ_battleEffectCtrl battleEffectCtrl;

    public BloodBarControl bloodbarCtrl;

    /// <summary>
    /// 攻击处理结束后的回调函数
    /// </summary>
    private Action onAttackHandleEndEvent;

    private GameObject bulletRoot;

    private Vector3 originalPos;

    private bool hasPlaySkillEffect;

    /// <summary>
    /// 攻击目标次数
    /// </summary>
    private int attackTargetCount = 0;

    /// <summary>
    /// Seconds that Update counts down after death before destroying the object.
    /// </summary>
    private float destoryDelayTime = 1.0f;

    /// <summary>
    /// Run by DeadHandle. Another unit's StartAttack assigns it on the last turn when every
    /// defender ends at "0" HP.
    /// </summary>
    private Action OnDeadEvent;

    public bool IsBossMonster;

    /// <summary>
    /// The first target of a last turn in which all defenders die; LastDefenderDeadHandle parents
    /// its effect to this unit.
    /// </summary>
    private PVZ_organisms_ctrl lastDeadOrg;

    /// <summary>
    /// HP string from the attacker's report, stored by that attacker's ChooseAttackTarget. changeHP
    /// applies it on the final hit, and "0" means death.
    /// </summary>
    private string afterBeenAttackHp;
    
    private bool beginDestory = false;

    public void SetAfterBeenAttackHp(string afterBeenAttackHp)
    {
        this.afterBeenAttackHp = afterBeenAttackHp;
    }

    /// <summary>
    /// Handlers run only when the value actually changes, so assigning the current state does
    /// nothing. _plantState is written before the switch, so a handler may assign again: AttackOver
    /// runs TurnOverHandle, which sets waitForAttack and so runs InitOrgControl.
    /// </summary>
    private plant_state plantState
    {
        get
        {
            return _plantState;
        }
        set
        {
            if (_plantState != value)
            {
                _plantState = value;
                switch (_plantState)
                {
                    case plant_state.waitForAttack:
                        InitOrgControl();
                        break;
                    case plant_state.Attacking:
                        PlayAttackAnimation();
                        break;
                    case plant_state.AttackActionOver:
                        AttackHandle();
                        break;
                    case plant_state.AttackOver:
                        TurnOverHandle();
                        break;
                    case plant_state.dead:
                        DeadHandle();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Clears the per-attack counters and targets. StartAttack calls it before ChooseAttackTarget,
    /// and it also runs on entering waitForAttack.
    /// </summary>
    private void InitOrgControl()
    {
        nowbullet_num = 0;
        attackTargetCount = 0;
        if (AttackTarget != null)
        {
            AttackTarget.Clear();
        }
    }

    private void DeadHandle()
    {
        if (OnDeadEvent != null)
        {
            OnDeadEvent();
        }
        beginDestory = true;
    }

    #region spriteAnimation
    /// <summary>
    /// Caches the body material for flashPic and sets the starting tint that the damage flash later
    /// fades back toward.
    /// </summary>
    private void Start()
    {
        if (animObj != null)
        {
            bodyMat = animObj.renderer.material;
            animObj.renderer.material.SetColor("_TintColor", new Color(1f, 1f, 1f, 0.5f));
        }
    }

    private void PlayAttackAnimation()
    {
        if (!string.IsNullOrEmpty(animAttack) && !isIco)
        {
            // Keeps the hit moment inside the clip. For a 0.4 s clip with attackTimePoint 0.5, the
            // field becomes 0.3 and keeps that value for later attacks.
            if (animObj[animAttack].length < attackTimePoint)
            {
                attackTimePoint = animObj[animAttack].length - 0.1f;
            }

            // The timer starts before the target check below, so AttackActionOver still follows
            // even when a melee unit returns early.
            UnityUtilty.WaitToPlay(attackTimePoint, delegate()
            {
                plantState = plant_state.AttackActionOver;
            });

            // Melee units jump beside the first target before playing the clip. The hit itself is
            // resolved later in CloseFightHandle.
            if (orgInfo.GetOrganismBaseInfo().AttackType == 2)
            {
                if(AttackTarget == null || AttackTarget.Count == 0)
                {
                    Debug.LogError("there is no AttackTarget >>>>>>>>>>>>>>>>>>>>>>>>");
                    return;
                }
                //攻击前  上移至目标
                if (battleInfo.assailant.type == "assailant")
                {
                    // Which side the unit stands on depends on the report: "assailant" stands 128
                    // units to the target's left, and the other side 128 to its right.
                    transform.localPosition = AttackTarget[0].transform.localPosition + new Vector3(-128, 0, 0);
                }
                else
                {
                    transform.localPosition = AttackTarget[0].transform.localPosition + new Vector3(128, 0, 0);
                }
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 10);

                animObj[animAttack].wrapMode = WrapMode.Once;
                animObj.Play(animAttack);
            }
            else
            {
                animObj[animAttack].wrapMode = WrapMode.Once;
                animObj.Play(animAttack);
                
                //添加攻击者特效
                if(MyselfEffect != null)
                {
                    // The effect is parented to the UI scale root, placed at this unit's position
                    // plus the myselfEff offsets, scaled by ScreenScaleY and removed after one
                    // second.
                    GameObject MyselfEff = Instantiate(MyselfEffect) as GameObject;
                    MyselfEff.gameObject.transform.parent = GameManager.GetInstance().NGUIManager.UIScaleRoot.transform;
                    MyselfEff.gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + myselfEff_X, gameObject.transform.localPosition.y + myselfEff_Y, 0);
                    MyselfEff.gameObject.transform.localScale = new Vector3(GameManager.GetInstance().NGUIManager.ScreenScaleY, GameManager.GetInstance().NGUIManager.ScreenScaleY, 1);
                    Destroy(MyselfEff, 1.0f);
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Melee hits resolve immediately; ranged attacks start the volley loop after one bulletDelay.
    /// </summary>
    private void AttackHandle()
    {
        if (orgInfo.GetOrganismBaseInfo().AttackType == 2)
        {
            CloseFightHandle();
        }
        else
        {
            UnityUtilty.WaitToPlay(bulletDelay, LongDistanceFightHandle);
        }

    }

    /// <summary>
    /// Runs as the last target's OnDeadEvent. After one second the glow is removed only if the
    /// battle is over by then.
    /// </summary>
    private void LastDefenderDeadHandle()
    {
        GameObject effect = GameManager.GetInstance().BattleManager.CreateBattleEffect("effect_deadlight/effect_deadlight");
        effect.transform.parent = lastDeadOrg.transform;
        effect.transform.localPosition = new Vector3(0, bulletOffset.y, -30);
        effect.transform.localScale = Vector3.one;
        UnityUtilty.WaitToPlay(1, delegate()
        {
            if (GameManager.GetInstance().BattleManager.GetBattleIsOver())
            {
                Destroy(effect.gameObject);
            }
        });
    }

    /// <summary>
    /// Each call fires one volley (one bullet per target) and then reschedules itself. With
    /// AttackAmount 3, calls with nowbullet_num 0, 1 and 2 fire, and the call at 2 is the last
    /// volley. The fourth call stops because 3 is not below 3. Calls also stop once the battle ends
    /// or this unit dies.
    /// </summary>
    private void LongDistanceFightHandle()
    {
        if (GameManager.GetInstance().BattleManager.GetBattleIsOver() || plantState == plant_state.dead)
        {
            return;
        }
        if (nowbullet_num < orgInfo.GetOrganismBaseInfo().AttackAmount)
        {
            if (AttackTarget.Count > 0)
            {
                bool isLasttureulets = false;
                // Only on the final volley is the pending-hit count set and the bullets marked as
                // last. With two targets, the count becomes 2.
                if (nowbullet_num >= orgInfo.GetOrganismBaseInfo().AttackAmount - 1)
                {
                    attackTargetCount = this.AttackTarget.Count;
                    isLasttureulets = true;
                }
                PVZ_bulletCtrl bullet = null;
                for (int i = 0; i < AttackTarget.Count; i++)
                {
                    bullet = CreateBullet(i);
                    if (bullet != null)
                    {
                        // Only bullets of the first volley are flagged isFirstBullet.
                        if (nowbullet_num == 0)
                        {
                            bullet.isFirstBullet = true;
                        }
                        // Splits the report's total damage evenly across volleys using decimal
                        // rounding, which by default rounds halves to even. For example, 100 / 3
                        // gives 33, and 10 / 4 = 2.5 gives 2.
                        decimal bulletDamage = Math.Round(battleInfo.defenders[i].AttackValue / orgInfo.GetOrganismBaseInfo().AttackAmount);
                        bullet.initBullet(this, battleInfo, battleInfo.defenders[i].IsCriticalStrike, AttackTarget[i], bulletDamage, isLasttureulets);
                    }
                    else
                    {
                        Debug.LogError("there is no bullet..............................");
                    }
                }
                CreateSkillEffect();
            }
            nowbullet_num++;
            UnityUtilty.WaitToPlay(bulletDelay, LongDistanceFightHandle);
        }        
    }


    /// <summary>
    /// Exposes CheckAttackIsOver so other objects can report a finished hit.
    /// </summary>
    public Action GetOrgAttackOverEvnetHandle()
    {
        return new Action(CheckAttackIsOver);
    }

    /// <summary>
    /// Each call consumes one pending hit. With 2 targets the count goes 2 → 1 → 0, and at zero the
    /// state becomes AttackOver (which resets the unit) before the end callback runs. A call made
    /// when the count is already 0 only logs.
    /// </summary>
    private void CheckAttackIsOver()
    {
        lock (this)
        {
            if (attackTargetCount == 0)
            {
                UnityEngine.Debug.LogError(battleInfo.assailant.type + "   " + name + "  orgInfo.GetOrganismBaseInfo().AttackAmount:: " + orgInfo.GetOrganismBaseInfo().AttackAmount);
                return;
            }
            if (attackTargetCount > 0)
                attackTargetCount--;

            if (attackTargetCount == 0 && onAttackHandleEndEvent != null)
            {
                plantState = plant_state.AttackOver;
                onAttackHandleEndEvent();
            }
        }
    }

    /// <summary>
    /// The hit sound plays before the battle-over check, so it sounds even on an ignored hit.
    /// </summary>
    private void CloseFightHandle()
    {
        GameManager.GetInstance().AudioManager.AddSound("hit_near");
        
        if (GameManager.GetInstance().BattleManager.GetBattleIsOver())
        {
            Debug.LogError("battle is over............................");
            return;
        }

        //添加攻击特效
        if (OthersideEffect != null && AttackTarget != null && AttackTarget.Count > 0)
        {
            GameObject OthersideEff = Instantiate(OthersideEffect) as GameObject;
            OthersideEff.gameObject.transform.parent = GameManager.GetInstance().NGUIManager.UIScaleRoot.transform;
            OthersideEff.gameObject.transform.localPosition = new Vector3(
                AttackTarget[0].transform.localPosition.x + othersideEff_X,
                AttackTarget[0].transform.localPosition.y + othersideEff_Y,
                AttackTarget[0].transform.localPosition.z);
            OthersideEff.gameObject.transform.localScale = new Vector3(GameManager.GetInstance().NGUIManager.ScreenScaleY, GameManager.GetInstance().NGUIManager.ScreenScaleY, 1);
            Destroy(OthersideEff, 1.0f);
        }

      

        // One pending hit per target. Each hit text's disappearance calls CheckAttackIsOver, which
        // counts this back down.
        attackTargetCount = AttackTarget == null ? 0 : AttackTarget.Count;

        if (AttackTarget == null || AttackTarget.Count == 0)
        {
            Debug.LogError("there is no AttackTarget >>>>>>>>>>>>>>>>>>>>>>>>");
            return;
        }
        for (int i = 0; i < AttackTarget.Count; i++)
        { 
            if (AttackTarget[i] != null)
            {
                // Damage comes from the defender's attack string in the report. changeHP receives
                // true, so the target then takes its report HP as final.
                decimal hitValue = PVZ_XML_manager.GetValue_Decimal(battleInfo.defenders[i].attack);
                PVZ_hitTextCtrl hitText = GameManager.GetInstance().BattleManager.CreateHitText(AttackTarget[i], hitValue.ToString(), battleInfo.defenders[i].IsCriticalStrike);

                if (hitText != null)
                {
                    hitText.OnHitTextDisapearEvent = CheckAttackIsOver;
                }
                else
                {
                    Debug.LogError("the hp hit text is null...............");
                }
                AttackTarget[i].changeHP(hitValue, true);
                // Returns the unit to its home position after the jump made in
                // PlayAttackAnimation.
                transform.localPosition = organismBattlePos;
            }
            else
            {
                Debug.LogError(i + " attack target is null");
            }          
        }
    }

    /// <summary>
    /// 选择攻击对象
    /// </summary>
    private void ChooseAttackTarget()
    {
        // Looks up each defender id on the opposite side: the defender list when this unit is
        // "assailant", the assailant list otherwise. Each target receives its post-attack HP
        // string.
        if (AttackTarget != null)
        {
            AttackTarget.Clear();
        }

        if (battleInfo != null && battleInfo.defenders != null)
        {
            foreach (DefenderInfoData data in battleInfo.defenders)
            {
                if (AttackTarget == null)
                {
                    AttackTarget = new List<PVZ_organisms_ctrl>();
                }
                PVZ_organisms_ctrl org = null;
                if(battleInfo.assailant.type == "assailant")
                {
                    org = GameManager.GetInstance().BattleManager.GetDefendersOrganismControlByOrgId(data.id);
                    org.SetAfterBeenAttackHp(data.hp);
                    AttackTarget.Add(org);
                }
                else
                {
                    org = GameManager.GetInstance().BattleManager.GetAssailantsOrganismControlByOrgId(data.id);
                    org.SetAfterBeenAttackHp(data.hp);
                    AttackTarget.Add(org);
                }
            }
        }
    }


    /// <summary>
    /// 开始攻击
    /// </summary>
    /// <param name="isLastTurn"></param>
    /// <param name="state"></param>
    public void StartAttack(bool isLastTurn, plant_state state, BattleReportInfo battleInfo, Action onAttackHandleEndEvent)
    {
        // Counters are reset before the new report and targets are stored, so no state is left
        // over from the previous turn.
        InitOrgControl();
        this.battleInfo = battleInfo;
        this.onAttackHandleEndEvent = onAttackHandleEndEvent;
        ChooseAttackTarget();

        if (isLastTurn)
        {
            // True only if every defender's HP string is "0". An empty defender list also yields
            // true, but the count check below then skips the death hook.
            bool defenderIsDead = true;
            foreach (DefenderInfoData data in battleInfo.defenders)
            {
                if (data.hp != "0")
                {
                    defenderIsDead = false;
                }
            }
            if (defenderIsDead && AttackTarget != null && AttackTarget.Count > 0)
            {               
                lastDeadOrg = AttackTarget[0];
                AttackTarget[0].OnDeadEvent = LastDefenderDeadHandle;
            }
        }
        // Assigned last, so the state handlers see the new report and targets. If state equals the
        // current state, nothing starts.
        plantState = state;
    }

    /// <summary>
    /// Called once per volley. For each skill used by this unit's side with touch_off 2, it shows a
    /// "Lv:grade name" label parented to the unit so it moves with it. The label is mirrored in x
    /// for non-assailant users.
    /// </summary>
    private void CreateSkillEffect()
    {
        if(battleInfo.skills != null && battleInfo.skills.Count > 0)
        {
            if (hasPlaySkillEffect)
            {
                return;
            }
            for (int i = 0; i < battleInfo.skills.Count; i++)
            {
                SkillInfo  info = GameManager.GetInstance().OrganismManager.GetOrganismSkillById(battleInfo.skills[i].id);
                if (battleInfo.skills[i].user == battleInfo.assailant.type && info.touch_off == 2)
                {
                    GameObject skillObj = GameManager.GetInstance().NGUIManager.CreateEffect("PVZ/Effect/battle/battleEffect_skill_name");

                    //添加到自己的节点下 随自己移动
                    skillObj.transform.parent = this.gameObject.transform;
                    skillObj.transform.localPosition = new Vector3(-50, 100, -20);
                    effect_ctrl_forSkill ctrl = skillObj.GetComponent<effect_ctrl_forSkill>();
                    ctrl.label.text = "Lv:" + info.grade + "   " + info.name;
                    if (battleInfo.skills[i].user == "assailant")
                    {
                        skillObj.transform.localScale = new Vector3(1, 1, 1);
                    }
                    else
                    {
                        skillObj.transform.localScale = new Vector3(-1, 1, 1);
                    }
                }                 
            }
        }
    }

    /// <summary>
    /// Records the home position that melee attacks return to, and moves the unit there
    /// immediately.
    /// </summary>
    public void SetOrgBattlePosition(Vector3 pos)
    {
        organismBattlePos = pos;
        transform.localPosition = organismBattlePos;
    }

    /// <summary>
    /// Tints the body dark red (flashPic then fades it back), subtracts the damage and sets the bar
    /// fill to the remaining fraction. For example, 30 of 120 HP gives 0.25. On a boss, the title
    /// bar width is 518 × 0.25 = 129.5.
    /// </summary>
    public void changeHP(decimal damage, bool isLastbeenHit)
    {
        if (animObj != null)
        {
            animObj.renderer.material.SetColor("_TintColor", new Color(0.5f, 0f, 0f, 0.5f));
        }
        orgInfo.HPValue -= damage;
        bloodbarCtrl.HpBar.fillAmount = (float)(orgInfo.HPValue / orgInfo.HpMaxValue);

        //修改Boss血量显示
        if (IsBossMonster && GameManager.GetInstance().BattleManager.IsBossFight && GameManager.GetInstance().BattleManager.battleTitle != null)
        {
            GameManager.GetInstance().BattleManager.battleTitle.SetBossBlood(orgInfo.HPValue, orgInfo.HpMaxValue);
            float k = (float)(orgInfo.HPValue / orgInfo.HpMaxValue);
            GameManager.GetInstance().BattleManager.battleTitle.BossBooldBar.transform.localScale = new Vector3(518 * k, 26, 1);
        }

        if (isLastbeenHit)
        {
            // On the final hit the report's HP string replaces the computed HP, and "0" moves the
            // unit to dead.
            orgInfo.Hp = afterBeenAttackHp;
            if (afterBeenAttackHp == "0")
            {
                plantState = plant_state.dead;
            }
        }
    }
    
    /// <summary>
    /// Each frame, blends the tint toward grey by a Time.deltaTime fraction, so the red damage
    /// flash fades out gradually.
    /// </summary>
    private void flashPic()
    {
        if (bodyMat != null && bodyMat.GetColor("_TintColor") != new Color(0.5f, 0.5f, 0.5f))
        {
            bodyMat.SetColor("_TintColor", Color.Lerp(bodyMat.GetColor("_TintColor"), new Color(0.5f, 0.5f, 0.5f, 0.5f), Time.deltaTime));
        }
    }

    private void Update()
    {
        if(isIco)
        {
            return;
        }
        flashPic();
        //待机动画
        if (plantState != plant_state.Attacking)
        {
            if (!animObj.IsPlaying(animAttack) && !animObj.IsPlaying(animStand))
            {
                animObj.Play(animStand);
            }
        }
        // Starting from 1.0, the object is destroyed on the first frame where the remaining time
        // drops below zero.
        if (beginDestory)
        {
            if (destoryDelayTime > 0)
            {
                destoryDelayTime -= Time.deltaTime;
            }
            if (destoryDelayTime < 0)
            {
                beginDestory = false;
                Destroy(this.gameObject);
            } 
        }

    }

    /// <summary>
    /// Runs on AttackOver and immediately sets waitForAttack, which clears the counters again. The
    /// report is dropped until the next StartAttack.
    /// </summary>
    private void TurnOverHandle()
    {
        plantState = plant_state.waitForAttack;
        battleInfo = null;
        nowbullet_num = 0;
        attackTargetCount = 0;
        AttackTarget.Clear();
    }


    /// <summary>
    /// Returns null if the battle is over, the unit is dead or no bullet prefab is set. Otherwise
    /// the clone is parented to bulletRoot and placed at this unit's position plus bulletOffset,
    /// mirrored for the non-assailant side. From (200, 0) with offset (50, 40), it goes to (250,
    /// 40) on the assailant side and (150, 40) otherwise.
    /// </summary>
    private PVZ_bulletCtrl CreateBullet(int index)
    {
        if (GameManager.GetInstance().BattleManager.GetBattleIsOver() || plantState == plant_state.dead)
        {
            Debug.LogError("game BattleIsOver--------------or is Dead...........--------");
            return null;
        }
        if (bullet == null)
        {
            Debug.LogError("the org Id::" + orgInfo.Id + "  Pid::" + orgInfo.Pid + "  PicId::" + GameManager.GetInstance().OrganismManager.GetOrganismBaseInfoById(orgInfo.Pid).ImageId + "  has no bullet............");
            return null;
        }
        PVZ_bulletCtrl dupBullet = Instantiate(bullet) as PVZ_bulletCtrl;
        if (dupBullet != null)
        {
            dupBullet.gameObject.transform.parent = bulletRoot.transform;
        }
        if (battleInfo.assailant.type == "assailant")
        {
            dupBullet.gameObject.transform.localScale = Vector3.one;
        }
        else
        {
            dupBullet.gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }

        Vector3 offset = Vector3.zero;

        if (battleInfo.assailant.type == "assailant")
        {
            offset = new Vector3(bulletOffset.x, bulletOffset.y, 0);
        }
        else
        {
            offset = new Vector3(-bulletOffset.x, bulletOffset.y, 0);
        }

        if(dupBullet != null && gameObject != null)
        {
            dupBullet.gameObject.transform.localPosition = this.gameObject.transform.localPosition + offset;
        }

        return dupBullet;
    }

    public OrganismsInfo GetOrgInfo()
    {
        return orgInfo;
    }

    /// <summary>
    /// Must be called before battle, since bullets are parented to bulletRoot and all HP and attack
    /// data is read from orgInfo.
    /// </summary>
    public void SetOrgInfo(OrganismsInfo orgInfo, GameObject bulletRoot)
    {
        this.orgInfo = orgInfo;
        this.bulletRoot = bulletRoot;
    }

    private void OnHover(bool isOver)
    {

    }

    private void OnClick()
    {

    }

}

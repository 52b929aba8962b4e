using UnityEngine;

/// <summary>
/// 子弹控制: 从攻击者飞向目标, 命中后目标扣血并飘字
/// </summary>
public class PVZ_bulletCtrl : pvz_monobase
{
    /// <summary>
    /// 飞行速度(每秒)
    /// </summary>
    public float speed = 900f;

    /// <summary>
    /// 是否是一轮攻击的第一颗子弹(命中时播放音效)
    /// </summary>
    public bool isFirstBullet = false;

    private PVZ_organisms_ctrl owner;

    private PVZ_organisms_ctrl target;

    private bool isCriticalStrike;

    private decimal damage;

    /// <summary>
    /// 是否是最后一轮子弹(命中后结算目标剩余生命并结束本次攻击)
    /// </summary>
    private bool isLastBullet;

    private Vector3 targetPos;

    private bool isFlying = false;

    public void initBullet(PVZ_organisms_ctrl owner, BattleReportInfo battleInfo, bool isCriticalStrike, PVZ_organisms_ctrl target, decimal damage, bool isLastBullet)
    {
        this.owner = owner;
        this.target = target;
        this.isCriticalStrike = isCriticalStrike;
        this.damage = damage;
        this.isLastBullet = isLastBullet;
        targetPos = new Vector3(target.transform.localPosition.x, target.transform.localPosition.y + owner.bulletOffset.y, transform.localPosition.z);
        isFlying = true;
    }

    private void Update()
    {
        if (!isFlying)
        {
            return;
        }
        if (GameManager.GetInstance().BattleManager.GetBattleIsOver())
        {
            isFlying = false;
            Destroy(gameObject);
            return;
        }
        float distance = Vector3.Distance(transform.localPosition, targetPos);
        float step = speed * Time.deltaTime;
        if (distance <= step)
        {
            transform.localPosition = targetPos;
            isFlying = false;
            HitTarget();
        }
        else
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, step / distance);
        }
    }

    /// <summary>
    /// 命中目标
    /// </summary>
    private void HitTarget()
    {
        if (isFirstBullet)
        {
            GameManager.GetInstance().AudioManager.AddSound("hit_far");
        }
        if (target != null)
        {
            PVZ_hitTextCtrl hitText = GameManager.GetInstance().BattleManager.CreateHitText(target, damage.ToString(), isCriticalStrike);
            if (isLastBullet)
            {
                if (hitText != null)
                {
                    hitText.OnHitTextDisapearEvent = owner.GetOrgAttackOverEvnetHandle();
                }
                else
                {
                    Debug.LogError("the hp hit text is null...............");
                }
            }
            target.changeHP(damage, isLastBullet);
        }
        else if (isLastBullet)
        {
            //目标已消失,直接结束本次攻击
            owner.GetOrgAttackOverEvnetHandle()();
        }
        Destroy(gameObject);
    }
}

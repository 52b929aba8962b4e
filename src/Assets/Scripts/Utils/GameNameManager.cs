/*
 * Chooses the localized game title for the current store platform. GetGameName tests the platform
 * against fixed cases and three helper predicates, then fetches the matching language key. The
 * predicates are public and read GameManager's PlateForm on each call, so other code can ask the
 * same platform questions directly.
 */
using UnityEngine;

public class GameNameManager
{
    /// <summary>
    /// 获取 游戏名称
    /// </summary>
    /// <returns></returns>
	 public static string GetGameName()
	{
         // Checks run in order and the first match wins: sina, ids and kaixin, then pps_store and
         // pps sharing one key, then the three helpers. Any other platform gets @name_ol.
         if (GameManager.GetInstance().PlateForm == pvz_plantform.sina)
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_sina"); ;
        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.ids)
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_ids"); ;
        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.kaixin)
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_kaixin"); ;
        }
        else if (GameManager.GetInstance().PlateForm == pvz_plantform.pps_store || GameManager.GetInstance().PlateForm == pvz_plantform.pps)
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_pps_store"); ;
        }
        else if (IsCrazyZombieName())
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_crazyZombie"); ;
        }
        else if (IsPlantOnlineName())
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_plantOnline"); ;
        }
        else if (IsBackyardZombieName())
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_houyuanZombie");
        }
        else
        {
            return GameManager.GetInstance().LanguageManager.GetLanguageByName("@name_ol");
        }
	}
    /// <summary>
    /// True for the eight listed platforms, which share one return; any other platform returns
    /// false.
    /// </summary>
    public static bool IsCrazyZombieName()
    {
        switch (GameManager.GetInstance().PlateForm)
        {
            case pvz_plantform.s91:
            case pvz_plantform.s91Android:
            case pvz_plantform.s360:
            case pvz_plantform.UC:
            case pvz_plantform.oppo:
            case pvz_plantform.yidongMM:
            case pvz_plantform.xiaomi:
            case pvz_plantform.wandoujia:
                {
                    return true;
                }
        }
        return false;
    }

    public static bool IsPlantOnlineName()
    {
        if (GameManager.GetInstance().PlateForm == pvz_plantform.lorbebex_store)
        {
            return true;
        }
        return false;
    }

    public static bool IsBackyardZombieName()
    {
        if (GameManager.GetInstance().PlateForm == pvz_plantform.RENDAREX_BAN)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Matches s91 and s91Android, both of which are also in the IsCrazyZombieName list.
    /// </summary>
    public static bool Is91Platform()
    {
        if (GameManager.GetInstance().PlateForm == pvz_plantform.s91 || GameManager.GetInstance().PlateForm == pvz_plantform.s91Android)
        {
            return true;
        }
        return false;

    }
}

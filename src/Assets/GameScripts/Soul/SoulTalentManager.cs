/*
 * Owns the talent and soul config tables and forwards id lookups to them. Initialize creates each
 * config on the first call and reloads it on every call, so lookups before Initialize dereference
 * a null config. Dispose disposes talentConfig.
 */
using System;

public class SoulTalentManager : IDisposable, ManagerInterface
{
    private TalentConfig talentConfig;
    private SoulConfig soulConfig;
    public SoulTalentManager() { }


    /// <summary>
    /// 根据ID获取天赋信息
    /// </summary>
    /// <param name="talentId"></param>
    /// <returns></returns>
    public TalentInfo GetTalentInfoById(string talentId)
    {
        return talentConfig.GetSoulInfoById(talentId);
    }

    public SoulInfo GetSoulInfoById(int soulId)
    {
        return soulConfig.GetSoulInfoById(soulId);
    }

    public void Initialize()
    {

        if (talentConfig == null)
        {
            this.talentConfig = new TalentConfig();
        }

        this.talentConfig.LoadConfig();

        if (soulConfig == null)
        {
            this.soulConfig = new SoulConfig();
        }
        this.soulConfig.LoadConfig();
    }

    public void Dispose()
    {
        if (talentConfig != null)
        {
            this.talentConfig.Dispose();
        }

    }
}

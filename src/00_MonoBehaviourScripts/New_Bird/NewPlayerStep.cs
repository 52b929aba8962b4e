/// <summary>
/// Describes one guide step: stepNo names it, and three flags mark whether it has begun, whether it
/// has ended and whether it has a typewriter effect. A new instance starts at MainWinW1 with all
/// flags false.
/// </summary>
public class GuideStep
{
    public NewPlayerStep stepNo;
    public bool isBegin;
    public bool isEnd;
    public bool isExistTypeWriter;
   
    public GuideStep()
    {
        stepNo = NewPlayerStep.MainWinW1;
        isBegin = false;
        isEnd = false;
        isExistTypeWriter = false;
    }
}

/// <summary>
/// 新手引导步骤,按引导顺序排列(MoveNext按值加1进入下一步)
/// </summary>
public enum NewPlayerStep
{
    /// <summary>
    /// Implicit values run from 0 here to 36 at SettlementReward, so reordering members changes
    /// which step follows which.
    /// </summary>
    MainWinW1,
    MainWinW2,
    MainWinInBattle,
    MainWinW3,
    MainWinW4,
    MainWinChip,
    MainWinW5,
    MainWinClickG,
    GardenWinW1,
    GardenWinPot,
    GardenOpenPot,
    GardenWinPot_1,
    GardenWinPot_2,
    GardenWinPot_3,
    GardenWinWater,
    GardenWinWater_1,
    GardenWinRecycle,
    GardenWinRecycle_1,
    GardenWinExit,
    MainWinClickS,
    MainWinClickS_1,
    StrWinChooseOrg,
    StrWinOneEvolve,
    StrWinEvolveCostMoney,
    StrWinEvoSureBtn,
    StrWinExit,
    MainWinHunting,
    MainWinHunting_1,
    FriendHuntingChoose,
    FriendHunWinClickCave,
    ConfigurTeam_1,
    ConfigurTeam_2,
    ConfigurTeam_BatterStart,
    BattleFighting,
    FriendHuntingExit,
    MainWinW6,
    SettlementReward
}

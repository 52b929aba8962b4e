/// <summary>
/// final fight log.
/// </summary>
public class finalFightLog : NetExcepitonData
{

	/// <summary>
	/// Gets or sets the assailant.
	/// </summary>
	/// <value>The assailant.</value>
	 public CrossServerFinalGuessPlayerInfoData assailant;
	
	/// <summary>
	/// Gets or sets the defender.
	/// </summary>
	/// <value>The defender.</value>
	public CrossServerFinalGuessPlayerInfoData defender;
	
	/// <summary>
	/// Gets or sets the fight log.
	/// </summary>
	/// <value>The fight log.</value>
	public BattleFightReport fightLog;
}

/// <summary>
/// CrossServerFinalGuessReward.
/// </summary>
public class CrossServerFinalGuessReward : NetExcepitonData
{
	/// <summary>
	/// Gets or sets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	public int tool_id;

	
	/// <summary>
	/// Gets or sets the amount.
	/// </summary>
	/// <value>The amount.</value>
	public int amount;
}

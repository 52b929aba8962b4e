using System.Collections.Generic;

/// <summary>
/// Both fields are strings, so amounts need parsing before arithmetic.
/// </summary>
public class QualifyingAward
{   
	/// <summary>
	/// Gets or sets the tool_id.
	/// </summary>
	/// <value>The tool_id.</value>
	public string tool_id;
	
	/// <summary>
	/// Gets or sets the amount.
	/// </summary>
	/// <value>The amount.</value>
	public string amount;
}
/// <summary>
/// Cross server shop json.
/// </summary>
public class CrossServerShopJson : List<CrossServerShopJson>
{
	/// <summary>
	/// Gets or sets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	public string id;
	
	/// <summary>
	/// Gets or sets the name of the p.
	/// </summary>
	/// <value>The identifier.</value>
	public string p_id;
	
	/// <summary>
	/// Gets or sets the type.
	/// </summary>
	/// <value>The type.</value>
	public string type;
	
	/// <summary>
	/// Gets or sets the number.
	/// </summary>
	/// <value>The number.</value>
	public string num;
	
	/// <summary>
	/// Gets or sets the price.
	/// </summary>
	/// <value>The price.</value>
	public string price;
	
	/// <summary>
	/// Gets or sets the type of the buy.
	/// </summary>
	/// <value>The type of the buy.</value>
	public string buy_type;
	
	
	/// <summary>
	/// Gets or sets the exchange_tool identifier.
	/// </summary>
	/// <value>The exchange_tool identifier.</value>
	public string exchange_tool_id;
	
	/// <summary>
	/// Gets or sets the discount.
	/// </summary>
	/// <value>The discount.</value>
	public string discount;

	/// <summary>
	/// Gets or sets the seq.
	/// </summary>
	/// <value>The seq.</value>
	public string seq;
}

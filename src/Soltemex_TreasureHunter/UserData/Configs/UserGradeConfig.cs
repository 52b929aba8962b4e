/*
 * Reads user_grade.csv into UserGradeInfo records keyed by grade and looks them up by grade.
 * LoadConfig replaces the dictionary with an empty one before the base load, so rows parsed after
 * that go into a fresh table. Dispose clears the dictionary and drops it.
 */
using System.Text;
using System.Collections.Generic;
using System.Collections;

internal class UserGradeInfoConfig : ConfigBase
{
	private Dictionary<int, UserGradeInfo> userGradeList;

	public UserGradeInfoConfig() { }

	#region implemented abstract members of ConfigBase

	protected override void Initialize ()
	{
		base.Initialize();
		this.Encoding = System.Text.Encoding.UTF8;
		this.NeedSaveConfig = false;
		this.ConfigFileName="user_grade.csv";
		this.ConfigUpdatePath="/config/user_grade.csv";
	}

	public override void LoadConfig ()
	{
		// PraseOneLineData adds to the dictionary without a null check, so the dictionary has to
		// be created before any row is parsed.
		userGradeList = new Dictionary<int, UserGradeInfo>();
		base.LoadConfig ();
	}
	public override void Dispose ()
	{
		base.Dispose ();
		if (userGradeList != null)
		{
			userGradeList.Clear();
		}
		userGradeList = null;
	}
	protected override void PraseOneLineData(ArrayList dataArray)
	{
		base.PraseOneLineData(dataArray);
		// Eight integer columns, indices 0 to 7, are required; each cell goes through ToString
		// before conversion.
		if (dataArray != null && dataArray.Count>7)  //数据长度
		{
			UserGradeInfo temp = new UserGradeInfo(UnityUtilty.ConvertData<int>(dataArray[0].ToString()),
			                                       UnityUtilty.ConvertData<int>(dataArray[1].ToString()),
			                                       UnityUtilty.ConvertData<int>(dataArray[2].ToString()),
			                                       UnityUtilty.ConvertData<int>(dataArray[3].ToString()),
			                                       UnityUtilty.ConvertData<int>(dataArray[4].ToString()),
			                                       UnityUtilty.ConvertData<int>(dataArray[5].ToString()),
			                                       UnityUtilty.ConvertData<int>(dataArray[6].ToString()),
			                                       UnityUtilty.ConvertData<int>(dataArray[7].ToString()));
			// Keyed by temp.Grade; two rows with the same grade throw ArgumentException.
			userGradeList.Add(temp.Grade, temp);
		}
	}

	public UserGradeInfo GetUserGradeLimitInfoById(int grade)
	{
		// The error is logged only when the table exists but lacks the grade; a null table returns
		// null with no log. For grade 5 when it is not loaded, this logs "not have grade::5" and
		// then returns null.
		if (userGradeList != null && !userGradeList.ContainsKey (grade)) {
			UnityEngine.Debug.LogError("not have grade::"+grade);
		}
		if (userGradeList == null || !userGradeList.ContainsKey(grade))
		{
			return null;
		}
		return userGradeList[grade];
	}
	#endregion

}

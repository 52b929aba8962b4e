using System.Collections.Generic;


/// <summary>
/// 跨服竞技场 匹配对手 返回的数据
/// </summary>
public class CrossServerOpponent : NetExcepitonData
{
   /// <summary>
   /// Server reply to opponent matching, carrying both sides.
   /// </summary>
   public CrossServerbattlePlayer my;

   public CrossServerbattlePlayer opponent;
}


public class CrossServerPlayerOrganisms
{  
	/// <summary>
	/// The new identifier.
	/// </summary>
	public int new_id;
	/// <summary>
	/// The oid.
	/// </summary>
	public int oid;
	/// <summary>
	/// The qid.
	/// </summary>
    public int qid;
}

public class CrossServerbattlePlayer
{
	 
	/// <summary>
	/// Moment, in realtimeSinceStartup seconds, when vip_etime was last assigned.
	/// </summary>
	private float timeStamp;

	/// <summary>
	/// The new identifier.
	/// </summary>
   public int new_id;

	/// <summary>
	/// The nickname.
	/// </summary>
   public string nickname;
	
	/// <summary>
	/// The name of the server.
	/// </summary>
   public string server_name;
	
	/// <summary>
	/// The grade.
	/// </summary>
   public int grade;

	/// <summary>
	/// The vip etime.
	/// </summary>
	private int vipEndTime;

    public int vip_etime
   {
       get {
           return vipEndTime;
       }

       // Every assignment restarts the countdown, so vip_etime is read as seconds remaining from
       // that moment.
       set {
           vipEndTime = value;
           timeStamp = UnityEngine.Time.realtimeSinceStartup; 
       }
   }
	
	/// <summary>
	/// The vip grade.
	/// </summary>
   public int vip_grade;
	
	/// <summary>
	/// The fid.
	/// </summary>
   public string fid;
	
	/// <summary>
	/// The integral.
	/// </summary>
   public int integral;

	/// <summary>
	/// The organisms.
	/// </summary>
   public List<CrossServerPlayerOrganisms> organisms;

   /// <summary>
   /// For example, vip_etime 3600 set at realtime 100 times out after realtime 3700. If vip_etime
   /// is never set, both values are 0 and the method reports true once realtime passes 0.
   /// </summary>
   public bool VIPIsTimeOut()
   {
	   if (vipEndTime + timeStamp < UnityEngine.Time.realtimeSinceStartup)
	   {
		   return true;
	   }
        return false;
   }

}

/*
 * Loads the organism configs (base info, attributes, evolution routes, skills, quality), answers
 * lookups against them, and loads icons and models through Resources. It also sends organism
 * actions to the server. Each public action method may first check the warehouse for a required
 * tool, then calls CreateNetRequest with a fixed numeric request id and a pair of callbacks stored
 * on the request node. Server responses come back through ReceiveNetMessageHandle, which
 * Initialize registers and Dispose removes. It routes each response by that id to a handler that
 * parses the JSON and calls the node's success or fail callback. Initialize must run before any
 * lookup, because the config fields stay null until then.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LitJson;
public class OrganismManager:IDisposable,ManagerInterface {
    /// <summary>
    /// The five config objects are created and loaded in Initialize. Every lookup method calls
    /// straight into them, so calling a getter before Initialize throws a NullReferenceException.
    /// </summary>
    OrganismBaseConfig organismBaseConfig;
    OrganismAttributeConfig baseAttributeConfig;
    OrganismEvolutionRouteConfig evolutionRouteConfig;
    OrganismSkillConfig  skillConfig;
    OrganismQualityConfig qualityConfig;
    /// <summary>
    /// Twelve colors, indexed by quality id minus one in GetQulityColorByQualityId. Several
    /// neighbouring entries share the same color, so different qualities can render alike.
    /// </summary>
    Color32[] qualityColor={new Color32(255,255,255,255),new Color32(255,255,255,255),new Color32(36,209,0,255),new Color32(59,206,255,255),new Color32(143,59,255,255),new Color32(255,53,252,255),new Color32(255,155,0,255),new Color32(248,5,0,255),new Color32(248,5,0,255),new Color32(166,5,0,255),new Color32(166,5,0,255),new Color32(166,5,0,255)};
    /// <summary>
    /// Ten colors for soul levels 1 to 10, stored at index 0 to 9. Index 0 is also the fallback
    /// color for any level outside that range.
    /// </summary>
    Color32[] talentSoulColor={new Color32(255,255,255,255),new Color32(36,113,5,255),new Color32(15,150,200,255),new Color32(15,85,200,255),new Color32(100,15,200,255),new Color32(200,15,200,255),new Color32(240,240,50,255),new Color32(240,170,50,255),new Color32(240,40,12,255),new Color32(250,10,10,255)};

	#region  设置
	/// <summary>
	/// Each config is created only when its field is still null, but LoadConfig runs on every call,
	/// so calling Initialize again reloads the data into the existing objects.
	/// </summary>
	public void Initialize()
    {
		 // Responses reach this class only through ReceiveNetMessageHandle, so this registration
		 // has to happen before any request method is used.
		 GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent (ReceiveNetMessageHandle);

        if (skillConfig == null)
        {
            skillConfig = new OrganismSkillConfig();
            
        }
     
        skillConfig.LoadConfig();
        if (organismBaseConfig == null)
        {
            organismBaseConfig = new OrganismBaseConfig();
        }
        organismBaseConfig.LoadConfig();

        if (evolutionRouteConfig == null)
        {
            evolutionRouteConfig = new OrganismEvolutionRouteConfig();
        }
        evolutionRouteConfig.LoadConfig();


        if (baseAttributeConfig == null)
        {
            baseAttributeConfig = new OrganismAttributeConfig();

        }
        baseAttributeConfig.LoadConfig();


        if (qualityConfig == null)
        {
            qualityConfig = new OrganismQualityConfig();
        }
        qualityConfig.LoadConfig();

	}
    /// <summary>
    /// Releases the config objects that exist, then unregisters the response handler added in
    /// Initialize.
    /// </summary>
    public void Dispose()
    {
        if (organismBaseConfig != null)
        {
            organismBaseConfig.Dispose();
        }
        if (baseAttributeConfig != null)
        {
            baseAttributeConfig.Dispose();
        }

        if (skillConfig != null)
        {
            skillConfig.Dispose();
        }
        if (qualityConfig != null)
        {
            qualityConfig.Dispose();
        }
        if (organismBaseConfig != null)
        {
            organismBaseConfig.Dispose();
        }
        GameManager.GetInstance().NetWorkManager.RemoveNetMessageReceiveEvent (ReceiveNetMessageHandle);
    }
    #endregion


    #region 数据获取

    /// <summary>
    /// Returns the base-info dictionary keyed by organism pid, exactly as the base config provides
    /// it.
    /// </summary>
    public Dictionary<int, OrganismsBaseInfo> GetAllOrgBaseInfo()
    {
        return organismBaseConfig.GetAllOrganismBaseInfo();
    }
    /// <summary>
    /// Resolves the pid to base info and then loads the icon by its ImageId. For example, ImageId
    /// 105 loads "PVZ/Texture/org_ico/105". An unknown pid logs an error and returns null, and a
    /// missing or non-texture asset also gives null through the "as" cast.
    /// </summary>
    public Texture2D GetOrginsmIcon(int pid)
    {
    	OrganismsBaseInfo info=organismBaseConfig.GetOrganismBaseInfoById(pid);
		if(info==null){
			Debug.LogError("the org Pid "+pid+"  not exist....");
			return null;
		}

        return Resources.Load("PVZ/Texture/org_ico/" + info.ImageId) as Texture2D;
    }

    /// <summary>
    /// Overload that skips the pid lookup. baseInfo must not be null, because its ImageId is read
    /// directly.
    /// </summary>
    public Texture2D GetOrginsmIcon(OrganismsBaseInfo baseInfo)
    {
        return Resources.Load("PVZ/Texture/org_ico/" + baseInfo.ImageId) as Texture2D;
    }

	public OrganismsBaseInfo GetOrganismBaseInfoById(int orgId)
	{
		return organismBaseConfig.GetOrganismBaseInfoById (orgId);
	}

   public OrganismBaseAttributeInfo GetOrganismBaseAttributeById(int attrbuteId)
   {
       return baseAttributeConfig.GetOrganismBaseAttributeInfoById(attrbuteId);
   }

   public OrganismEvolutionRouteInfo GetOrganismEvolutionRouteById(int evolutionRouteId)
   {
       return evolutionRouteConfig.GetOrganismEovlutionRouteInfoById(evolutionRouteId);
        
   }

   /// <summary>
   /// Builds one entry per id in the list's order. Whatever the route config returns for an id is
   /// added as-is, so the result always has the same count as evolutionsList.
   /// </summary>
   public List<OrganismEvolutionRouteInfo> GetOrganismEvolutionRouteListById(BetterList<int> evolutionsList)
   {
       List<OrganismEvolutionRouteInfo> temp = new List<OrganismEvolutionRouteInfo>();
       foreach(int theId in evolutionsList){
          temp.Add( evolutionRouteConfig.GetOrganismEovlutionRouteInfoById(theId));
       }
       return temp;
   }
	
    /// <summary>
    /// Instantiates the shared icon prefab under IconRoot. The local scale is reset to 1 because
    /// assigning transform.parent keeps the world scale, which would otherwise change the local
    /// scale. The caller owns the returned object.
    /// </summary>
    public GameObject CreatePlantIcon(IconType iconType, GameObject IconRoot)
    {
        GameObject temp = UnityEngine.Object.Instantiate(Resources.Load("PVZ/NGUI/Ico_InIco")) as GameObject;
        temp.transform.parent = IconRoot.transform;
        temp.transform.localScale = new Vector3(1, 1, 1);
        // Each icon type sets its own local position and the sprite on the child named "tex". The
        // default case leaves the prefab's own position and sprite.
        switch (iconType)
        {
            case IconType.OrganismInGraden:
                temp.transform.localPosition = new Vector3(27, -15, -30);
                temp.transform.FindChild("tex").GetComponent<UISprite>().spriteName = "photosis_ico";
                break;
            case IconType.OrganismInArena:
                temp.transform.localPosition = new Vector3(-21, -15, -30);
                temp.transform.FindChild("tex").GetComponent<UISprite>().spriteName = "arena_ico";
                break;
            case IconType.OrganismInTerritory:
                temp.transform.localPosition = new Vector3(-26, 53, -30);
                temp.transform.FindChild("tex").GetComponent<UISprite>().spriteName = "territory_ico";
                break;
            case IconType.OrganismInServerBattle:
                temp.transform.localPosition = new Vector3(22, 55, -30);
                temp.transform.FindChild("tex").GetComponent<UISprite>().spriteName = "serverBattle_ico";
                break;
            default:
                break;
        }
        return temp;
    }

    /// <summary>
    /// Picks every skill whose id modulo 6 appears in the attribute's SkillGrowList. For example,
    /// skill 14 gives 14 % 6 = 2, so it is included when 2 is in the list. A null attribute returns
    /// null, while a null skill dictionary returns an empty list.
    /// </summary>
    public List<int>  GetOrganismSkillList(OrganismBaseAttributeInfo baseAttritue)
    {
        List<int> lsTemp = new List<int>();
        if (baseAttritue == null) { return null; }
        Dictionary<int, SkillInfo> dict = skillConfig.GetAllSkillInfor();
        if (dict != null)
        {
            foreach (int key in dict.Keys)
            {
                if (baseAttritue.SkillGrowList.Contains(key % 6))
                {
                    lsTemp.Add(key);
                }
            }
        }
        return lsTemp;
    }

    /// <summary>
    /// Returns one SkillInfo per id, in the given order. A null idList throws when the foreach
    /// starts.
    /// </summary>
    public List<SkillInfo> GetSkillListByIds(List<int> idList)
    {
        List<SkillInfo> ls = new List<SkillInfo>();
        foreach (int key in idList)
        {
            ls.Add(skillConfig.GetSkillInfoById(key));
        }
        return ls;
    }

    /// <summary>
    /// Linear scan that returns the first skill whose group equals lottery_name, or null when none
    /// matches. Dictionary enumeration order is not guaranteed, so if several skills share a group,
    /// which one comes back is not fixed.
    /// </summary>
    public SkillInfo GetSkillInfoByToollottery_name(string lottery_name) { 
    
        Dictionary<int, SkillInfo> dict = skillConfig.GetAllSkillInfor();
        foreach (int key in dict.Keys)
        {
            if (dict[key].group == lottery_name)
            {
                return dict[key];
            }

        }
        return null;
    }


    public SkillInfo GetOrganismSkillById(int skillId)
    {
        return skillConfig.GetSkillInfoById(skillId);
    }

    public OrganismQualityInfo GetOrganismQualityById(int qualityId)
    {
        return qualityConfig.GetQualityInfoById(qualityId);
    }

    /// <summary>
    /// Builds a local OrganismsInfo from the pid alone. No server request is made.
    /// </summary>
    public OrganismsInfo CreateTempOrganism(int pid)
    {
        OrganismsInfo info = new OrganismsInfo(pid);
        return info;
    }

    /// <summary>
    /// Maps a quality id to qualityColor[qualityId - 1]. For example, quality 3 reads index 2. Ids
    /// of 12 or more all return index 9, and callers must pass at least 1 because 0 would index -1
    /// and throw.
    /// </summary>
    public Color GetQulityColorByQualityId(int qualityId)
    {
        if (qualityId >= 12)
        {
            return qualityColor[9];
        }
        return qualityColor[qualityId-1];

    }

    /// <summary>
    /// Levels 1 to 10 map to index level - 1, so level 4 reads index 3. Zero, negative or larger
    /// values fall back to index 0.
    /// </summary>
    public Color GetTalentSoulColorSoulLevel(int soulLevel)
    {
        if (soulLevel <= 0 || soulLevel > 10)
        {
            return talentSoulColor[0];
        }
        return talentSoulColor[soulLevel - 1];
    }
	
    /// <summary>
    /// Loads the model by the organism's ImageId and sets isIco on its PVZ_organisms_ctrl, so the
    /// model prefab must carry that component. An unknown pid logs an error and returns null.
    /// IsForIcon defaults to true.
    /// </summary>
    public GameObject LoadOrganismModelByOrgPid(int orgPid, bool IsForIcon = true)
    {
        OrganismsBaseInfo info = GetOrganismBaseInfoById(orgPid);
        if (info != null)
        {
            GameObject obj= LoadOrganismModelByOrgImageId (info.ImageId);
			obj.GetComponent<PVZ_organisms_ctrl>().isIco = IsForIcon;
			return obj;
        }
        Debug.LogError("not exist Org PId:::::" + orgPid);
        return null; 
    }

    /// <summary>
    /// Builds the model path from the image id twice. For example, 105 loads
    /// "PVZ/Orgabisms/105/105".
    /// </summary>
    public GameObject LoadOrganismModelByOrgImageId(int orgImageId)
    {
        return ResourceManager.LoadResource("PVZ/Orgabisms/" + orgImageId + "/" + orgImageId)as GameObject;
    }
    #endregion

    #region  功能操作
    /// <summary>
    /// Finds the organism in the warehouse and decides which tool its quality needs. Qualities 1 to
    /// 11 need tool 16, and qualities 12, 13 and 14 need 834, 835 and 836. For example, quality 13
    /// needs 835, while any other quality leaves the id at 0. The check fails with a log when the
    /// organism is absent, and with a banner when the tool is missing or its amount is 0 or less.
    /// </summary>
    private bool CheckIsCanImpoveOrganism(int orgId,ref int needToolId)
    {
        OrganismsInfo org = GameManager.GetInstance().WareHouseManager.GetOrgByIDfromWareHouse(orgId);
        if (org == null)
        {
            Debug.LogError("当前仓库中没有id为："+orgId+" 的植物");
            return false;
        }
        MyToolInfo myTool = null;
        int needToolid = 0;
        if (org.QualityId <= 11 && org.QualityId >= 1)
        {
            needToolid = 16;
        }
        else if (org.QualityId > 11)
        {
            switch (org.QualityId)
            {
                case 12:
                    needToolid = 834;
                    break;
                case 13:
                    needToolid = 835;
                    break;
                case 14:
                    needToolid = 836;
                    break;
            }
        }
        // The required tool id is written out before the inventory check, so a caller still learns
        // which tool is needed when the check returns false. If the organism is not found, the
        // method returns earlier and needToolId keeps the caller's value.
        needToolId = needToolid;
     
        myTool = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(needToolid);
        if(myTool==null||myTool.ToolAmount<=0)
        { 
            string desTxt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@Compound_noHaveBook", GameManager.GetInstance().ToolManager.GetToolInfoByID(16).ToolName);
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desTxt);
            return false;
        }
        return true;

    }

    /// <summary>
    /// Sends QualityUp only after the warehouse check passes, and toolId comes back through ref
    /// with the required tool. The response goes to ImproveQualityHandle, which uses CommonHandle,
    /// so a success callback receives ImproveChangeOrganismNetData.
    /// </summary>
    public void ImpoveOrganismQuality(int orgId, ref int toolId, Action<object> OnImpoveOrgQualitySucess, Action<object> OnImpoveOrgQualityFail)
    {
        if (!CheckIsCanImpoveOrganism(orgId, ref toolId))
        {
            return;
        }
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        CreateNetRequest("QualityUp", 571, "Organism_QualityUp", hash, OnImpoveOrgQualityFail, OnImpoveOrgQualitySucess);

    }


    /// <summary>
    /// Requires tool 17 with an amount other than 0 before sending ResetMature. The response is
    /// handled by CommonHandle.
    /// </summary>
    public void RefreshOrgMature(int orgId, Action<object> OnRefreshOrgMatureScuess, Action<object> OnRefreshOrgMatureFail)
    {
        MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(17);
        if (myToolInfo == null || myToolInfo.ToolAmount == 0)
        {
            string desTxt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse_toolNotEnough", GameManager.GetInstance().ToolManager.GetToolInfoByID(17).ToolName);
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desTxt);
            return;
        }
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        
        CreateNetRequest("ResetMature", 572, "Organism_RefreshOrgMature", hash, OnRefreshOrgMatureFail, OnRefreshOrgMatureScuess);
    }

    /// <summary>
    /// The same tool check is applied to the given toolId. Both the organism id and the tool id are
    /// sent, and on success the callback receives the new hp as a string.
    /// </summary>
    public void RefreshOrgHp(int orgId,int toolId, Action<object> OnRefreshScuess, Action<object> OnRefreshFail)
    { 
        //check

        MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolId);
        if (myToolInfo == null || myToolInfo.ToolAmount == 0)
        {
            string desTxt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse_toolNotEnough", GameManager.GetInstance().ToolManager.GetToolInfoByID(toolId).ToolName);
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desTxt);
            return;
        }

        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        hash.Add("tid", toolId);
        CreateNetRequest("RefreshHp", 573, "Organism_RefreshOrgHp", hash, OnRefreshFail, OnRefreshScuess);
    }

    /// <summary>
    /// Checks the tool, then sends oid and tid. The response goes through CommonHandle, so success
    /// delivers ImproveChangeOrganismNetData.
    /// </summary>
    public void LearnSkill(int orgId,int toolId,Action<object> OnLeanSkillScuess,Action<object> OnLeanSkillFail)
    {
        //check
        MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolId);
        if (myToolInfo == null || myToolInfo.ToolAmount == 0)
        {
            string desTxt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse_toolNotEnough", GameManager.GetInstance().ToolManager.GetToolInfoByID(toolId).ToolName);
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desTxt);
            return;
        }
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        hash.Add("tid", toolId);
        CreateNetRequest("LearnSkill", 574, "Organism_LearnSkill", hash, OnLeanSkillFail, OnLeanSkillScuess);
    }

    /// <summary>
    /// The tool check uses toolId, but the payload carries only oid and sid. Success delivers
    /// UpSkillNetData.
    /// </summary>
    public void UpSkill(int orgId,int toolId,int skillId, Action<object> OnUpSkillScuess, Action<object> OnUpSkillFail)
    {
        //check
        MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolId);
        if (myToolInfo == null || myToolInfo.ToolAmount == 0)
        {
            string desTxt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse_toolNotEnough", GameManager.GetInstance().ToolManager.GetToolInfoByID(toolId).ToolName);
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desTxt);
            return;
        }
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        hash.Add("sid", skillId);
        CreateNetRequest("UpSkill", 575, "Organism_UpSkill", hash, OnUpSkillFail, OnUpSkillScuess);
    }


    /// <summary>
    /// orgIds is passed through unchanged as the "oids" value. Success delivers
    /// OrganismInfoListNetData, and a parse failure also reaches the fail callback.
    /// </summary>
    public void RequestOrgsInfoByIds(string orgIds, Action<object> OnGetOrgInfoSucessEvent, Action<object> OnGetOrgInfoFailEvent)
    {
        Hashtable hash = new Hashtable();
        hash.Add("oids", orgIds); ;
        CreateNetRequest("GetOrgsByIds", 584, "Organism_GetOrgInfoByIds", hash, OnGetOrgInfoFailEvent, OnGetOrgInfoSucessEvent);
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    /// <summary>
    /// Checks the tool, then sends oid and tid. Success delivers StrengthenOrgNetData.
    /// </summary>
    public void StrengthenOrgansim(int orgId, int toolId, Action<object> OnStrengthenOrgScuess, Action<object> OnStrengthenOrgFail)
    { 
        //check
        MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(toolId);
        if (myToolInfo == null || myToolInfo.ToolAmount == 0)
        {
            string desTxt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse_toolNotEnough", GameManager.GetInstance().ToolManager.GetToolInfoByID(toolId).ToolName);
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desTxt);
            return;
        }
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        hash.Add("tid", toolId);
        CreateNetRequest("Strengthen", 576, "Organism_StrengthenOrg", hash, OnStrengthenOrgFail, OnStrengthenOrgScuess);
    }

    /// <summary>
    /// Makes no local check. On success the callback receives the one-key evolution cost as an int,
    /// parsed in GetEvolCostHandle.
    /// </summary>
    public void GetEvolutionOneKeyCost(int orgId,int evolutionRouteId,Action<object> OnGetEvolutoinCostScuess,Action<object> OnGetEvolutoinCostFail)
    {
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        hash.Add("route", evolutionRouteId);

        CreateNetRequest("EvolCost", 577, "Organism_GetEvolutionOneKeyCost", hash, OnGetEvolutoinCostFail, OnGetEvolutoinCostScuess);

    }

    /// <summary>
    /// Makes no local check. Success delivers ResetTalentNetData.
    /// </summary>
    public void RestTalent(int orgId, Action<object> OnResetTalentScuess, Action<object> OnResetTalentFail)
    {
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        CreateNetRequest("RestTalent", 578, "Organism_RestTalent", hash, OnResetTalentFail, OnResetTalentScuess);
    }

    /// <summary>
    /// Unlike the other checks, this requires at least stoneCount of the stone, not just a non-zero
    /// amount. The request itself carries only oid and type.
    /// </summary>
    public void UpGradeTalent(int orgId,string type,int stoneId,int stoneCount, Action<object> OnUpGradeTalentScuess, Action<object> OnUpGradeTalentFail)
    {
        MyToolInfo myToolInfo = GameManager.GetInstance().WareHouseManager.GetMyToolInfoByIDfromWareHouse(stoneId);
        if (myToolInfo == null || myToolInfo.ToolAmount < stoneCount)
        {
            string desTxt = GameManager.GetInstance().LanguageManager.GetLanguageByName("@windowWareHouse_toolNotEnough", GameManager.GetInstance().ToolManager.GetToolInfoByID(stoneId).ToolName);
            GameManager.GetInstance().NGUIManager.CreateErrorBanner(desTxt);
            return;
        }
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        hash.Add("type", type);
        CreateNetRequest("UpgradeTal", 579, "Organism_UpGradeTalent", hash, OnUpGradeTalentFail, OnUpGradeTalentScuess);
    }

    /// <summary>
    /// The one-key choice travels as "shortcut": 1 when isUseOneKey is true, otherwise 2. The
    /// response is handled by CommonHandle.
    /// </summary>
    public void EvolutionOrgansim(int orgId,int routeId,bool isUseOneKey, Action<object> OnEvolutionOrgScuess, Action<object> OnEvolutionOrgFail)
    {
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        hash.Add("route", routeId);
        if (isUseOneKey)
        {
            hash.Add("shortcut",1);
        }
        else
        {
            hash.Add("shortcut", 2);
        }
        CreateNetRequest("Evolution", 580, "Organism_EvolutionOrgansim", hash, OnEvolutionOrgFail, OnEvolutionOrgScuess);
    }

    /// <summary>
    /// The main organism goes as "oaid", the organism that disappears as "obid", the tool as "taid"
    /// and rollCount as "tbnum". Success delivers SynthesisOrgNetData.
    /// </summary>
    public void SynthesisOrgansim(int mainOrgId, int disappearOrgId, int toolId, int rollCount, Action<object> OnSynthesisOrgScuess, Action<object> OnSynthesisOrgFail)
    {
        Hashtable hash = new Hashtable();
        hash.Add("oaid", mainOrgId);
        hash.Add("obid", disappearOrgId);
        hash.Add("taid", toolId);
        hash.Add("tbnum", rollCount);
        CreateNetRequest("Synthesis", 581, "Organism_SynthesisOrgansim", hash,  OnSynthesisOrgFail, OnSynthesisOrgScuess);  
    }

    /// <summary>
    /// The success callback receives null, since RemoveSkillHandle parses no body and only signals
    /// completion.
    /// </summary>
    public void RemoveOrgSkill(int orgId,int skillId, Action<object> OnRemoveOrgSkillScuess, Action<object> OnRemoveOrgSkillFail)
    {
        Hashtable hash = new Hashtable();
        hash.Add("oid", orgId);
        hash.Add("sid", skillId);
        CreateNetRequest("RemoveSkill", 582, "Organism_RemoveOrgSkill", hash, OnRemoveOrgSkillFail, OnRemoveOrgSkillScuess);

    }

    /// <summary>
    /// Interval is sent under the key "filenum". Success delivers OrganismRankNetData.
    /// </summary>
    public void GetOrgFightRank(int Interval, Action<object> OnGetOrgFightRankScuess, Action<object> OnGetOrgFightRankFail)
    { 
        Hashtable hash = new Hashtable();
        hash.Add("filenum", Interval);
        CreateNetRequest("FightRank", 583, "Organism_FightRank", hash, OnGetOrgFightRankFail, OnGetOrgFightRankScuess);
    }

    #endregion

    #region 基础网络操作
    /// <summary>
    /// Shared request path for every action. It builds the URL as ServerPath +
    /// "/pvz/index.php/organism/" + netInterface, so "QualityUp" posts to
    /// ServerPath/pvz/index.php/organism/QualityUp. It adds the session cookie, creates a node
    /// tagged with id, attaches the callbacks and starts the node list. Note that the parameter
    /// order is fail first, then success.
    /// </summary>
    private void CreateNetRequest(string netInterface, int id, string des, Hashtable hash, Action<object> OnRequestFail, Action<object> OnRequestScuess)
    {
        GameManager.GetInstance().NetWorkManager.CleanNetNodeList();
        GameManager.GetInstance().NetWorkManager.SetFullScreentLoading(false);
        string netPath = GameManager.GetInstance().NetWorkManager.ServerPath + "/pvz/index.php/organism/" + netInterface;
        if (hash == null)
        {
            hash = new Hashtable();
        }
        // Hashtable.Add throws if the caller's table already contains this key.
        hash.Add("pvz_ios_cookie", GameManager.GetInstance().NetWorkManager.PVZ_Cookie);
        NetRequestNode netNode = GameManager.GetInstance().NetWorkManager.CreateNetNode(des, id, netPath, hash);
        // The callbacks live on the node itself, and the response handlers read them back from it,
        // so this class keeps no per-request state.
        netNode.onLoadRequestError = OnRequestFail;
        netNode.onLoadRequestFinish = OnRequestScuess;
        GameManager.GetInstance().NetWorkManager.BeginNetNodeList();
    }

    
    #endregion

   #region 网络请求处理
    #region ImproveQuality
    /// <summary>
    /// Quality-up responses use CommonHandle, which also checks for the empty-"org" failure shape.
    /// </summary>
    private void ImproveQualityHandle(NetRequestNode netNode)
    {
        CommonHandle(netNode);
    }
    #endregion


    private void ResetMatureHandle(NetRequestNode netNode)
    {
        CommonHandle(netNode);
    }


    /// <summary>
    /// A valid response with key "hp" passes hp to the success callback as a string, whether the
    /// JSON holds it as a string or a number. Any other hp type calls no callback. A missing key
    /// only logs an error, and an invalid response calls the fail callback with null.
    /// </summary>
    private void RefreshOrgHpHandle(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {
            if (netNode.JsonData.ContainsKey("hp"))
            {
                if (netNode.onLoadRequestFinish != null)
                {
                    if (netNode.JsonData["hp"].Type == JSONValueType.String)
                    {
                        netNode.onLoadRequestFinish(netNode.JsonData["hp"].Str);
                    }
                    else if (netNode.JsonData["hp"].Type == JSONValueType.Number)
                    {
                        netNode.onLoadRequestFinish(netNode.JsonData["hp"].ToString());
                    }
                }
            }
            else
            {
                Debug.LogError("RefreshOrgHpHandle no key Hp, Please check it.");
            }
           
            return;
        }
        if (netNode.onLoadRequestError != null)
        {
            netNode.onLoadRequestError(null);
        }
    }

    #region 公共处理方法
    /// <summary>
    /// For a valid response, it first checks the quality-up failure shape. It then parses
    /// FormatResultText into ImproveChangeOrganismNetData and passes that to the success callback.
    /// A null org shows a banner and calls no callback, and a parse exception is only logged. An
    /// invalid response calls the fail callback with null.
    /// </summary>
    private void CommonHandle(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {

            // This check runs for every CommonHandle caller (quality up, reset mature, learn skill
            // and evolution), not only for quality up.
            if (CheckQualityUpFail(netNode))
            {
                return;
            }

            try
            {
                ImproveChangeOrganismNetData tempData = JsonMapper.ToObject<ImproveChangeOrganismNetData>(netNode.FormatResultText);
                if (tempData.org == null)
                {
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Compound_impoveFail"));
                    return;
                }
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(tempData);
                }

            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
        else
        {
            if (netNode.onLoadRequestError != null)
            {
                netNode.onLoadRequestError(null);
            }
        }
    }

    /// <summary>
    /// Treats an "org" value that is an empty string as a failed attempt. If the compound window is
    /// open, it removes one of the first chosen tool from the local warehouse and refreshes that
    /// window. Otherwise, if the warehouse window is open, it removes one quality tool and
    /// refreshes it. Either path shows a banner and returns true. With neither window found it
    /// returns false, and CommonHandle goes on to parse the body.
    /// </summary>
    private bool CheckQualityUpFail(NetRequestNode netNode)
    {
        if (netNode.JsonData.ContainsKey("org") && netNode.JsonData["org"].Type == JSONValueType.String)
        {
            if (netNode.JsonData["org"].Str == string.Empty)
            {
                // The control is fetched before the window check, and chooseToolList must hold at
                // least one entry whenever the compound window is open.
                StenthFactoryWinContr stenthControl = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
                if (GameObject.Find("CompoundWindow") != null)
                {
                    GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(stenthControl.chooseToolList[0].ToolId, 1);
                    stenthControl.RefreshData();
                    stenthControl.RefreshContenBtnShow();
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Compound_impoveFail"));
                    return true;
                }
                Debug.Log("123321");
                WareHouseWinContol  controller = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
                if (GameObject.Find("PVZ_windowWareHouse") != null)
                {
                    GameManager.GetInstance().WareHouseManager.RemoveToolFromWareHouse(controller.qualityTool.Toolid, 1);
                    controller.RefreshInfoFromWareHouse();
                    GameManager.GetInstance().NGUIManager.CreateErrorBanner(GameManager.GetInstance().LanguageManager.GetLanguageByName("@Compound_impoveFail"));
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region LearnSkill
    private void LearnSkillHandle(NetRequestNode netNode)
    {
        CommonHandle(netNode);
    }

    #endregion


    #region UpSkill
    /// <summary>
    /// Parses the raw response text, not FormatResultText, into UpSkillNetData. A parse exception
    /// is logged and no callback runs.
    /// </summary>
    private void UpSkillHandle(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {
            try
            {
                UpSkillNetData tempData = JsonMapper.ToObject<UpSkillNetData>(netNode.netNode.text);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(tempData);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
        else
        {
            if (netNode.onLoadRequestError != null)
            {
                netNode.onLoadRequestError(null);
            }
        }
    }

    #endregion


    #region 植物强化
    /// <summary>
    /// Same pattern as UpSkillHandle, parsing the raw text into StrengthenOrgNetData.
    /// </summary>
    private void StrengthenOrgHandle(NetRequestNode netNode)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(netNode))
        {
            try
            {
                StrengthenOrgNetData tempData = JsonMapper.ToObject<StrengthenOrgNetData>(netNode.netNode.text);
                if (netNode.onLoadRequestFinish != null)
                {
                    netNode.onLoadRequestFinish(tempData);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
        else
        {
            if (netNode.onLoadRequestError != null)
            {
                netNode.onLoadRequestError(null);
            }
        }
    }
    #endregion

    #region 获取植物一键进化消耗
    /// <summary>
    /// Reads "cost" as an int. A JSON number is cast, which truncates, so 12.7 becomes 12. A string
    /// goes through UnityUtilty.ConvertData, and any other type leaves 0. When the key is missing,
    /// no callback runs.
    /// </summary>
    private void GetEvolCostHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            if (node.JsonData.ContainsKey("cost"))
            {
                int temp = 0;
                if (node.JsonData["cost"].Type == JSONValueType.Number)
                {
                    temp = (int)node.JsonData["cost"].Number;
                }
                else if (node.JsonData["cost"].Type == JSONValueType.String)
                {
                    temp = UnityUtilty.ConvertData<int>(node.JsonData["cost"].Str);
                }
                node.onLoadRequestFinish(temp);
            }
        }
        else
        {
            if (node.onLoadRequestError != null)
            {
                node.onLoadRequestError(null);
            }
        }
    }
    #endregion

    #region Reset天赋重置
    /// <summary>
    /// Parses the raw text into ResetTalentNetData. Exceptions are logged, and no callback runs.
    /// </summary>
    private void ResetTalentHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            try
            {
                ResetTalentNetData tempData = JsonMapper.ToObject<ResetTalentNetData>(node.netNode.text);
                if (node.onLoadRequestFinish != null)
                {
                    node.onLoadRequestFinish(tempData);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
        else
        {
            if (node.onLoadRequestError != null)
            {
                node.onLoadRequestError(null);
            }
        }
    }
    #endregion

    #region 天赋升级
    /// <summary>
    /// Public, unlike the other handlers. It parses the raw text into UpGradeTalentNetData using
    /// the same success and fail pattern.
    /// </summary>
    public void UpgradeTalentHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            try
            {
                UpGradeTalentNetData tempData = JsonMapper.ToObject<UpGradeTalentNetData>(node.netNode.text);
                if (node.onLoadRequestFinish != null)
                {
                    node.onLoadRequestFinish(tempData);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
        else
        {
            if (node.onLoadRequestError != null)
            {
                node.onLoadRequestError(null);
            }
        }

    }
    #endregion

    #region 植物进化
    /// <summary>
    /// Shares its name with the public EvolutionOrgansim request method and is told apart by its
    /// single NetRequestNode parameter. It routes to CommonHandle.
    /// </summary>
    private void EvolutionOrgansim(NetRequestNode node)
    {
        CommonHandle(node);
    }
    #endregion

    #region 植物合成
    /// <summary>
    /// Also requires the parsed data to be non-null before calling the success callback.
    /// </summary>
    private void SynthesisOrgansimHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            try
            {
                SynthesisOrgNetData tempData = JsonMapper.ToObject<SynthesisOrgNetData>(node.netNode.text);
                if (tempData != null && node.onLoadRequestFinish != null)
                {
                    node.onLoadRequestFinish(tempData);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
        else
        {
            if (node.onLoadRequestError != null)
            {
                node.onLoadRequestError(null);
            }
        }
    }
    #endregion

    #region 植物洗点
    /// <summary>
    /// Reads no body, so success carries null and only signals completion.
    /// </summary>
    private void RemoveSkillHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            if (node.onLoadRequestFinish != null)
            {
                node.onLoadRequestFinish(null);
            }
        }
        else
        {
            if (node.onLoadRequestError != null)
            {
                node.onLoadRequestError(null);
            }
        }
    }
    #endregion

    #region 获取其他玩家植物战力排行
    /// <summary>
    /// Unlike the other parsing handlers, this one has no try/catch, so a parse exception leaves
    /// this method.
    /// </summary>
    private void GetFightRankHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            OrganismRankNetData tempData = JsonMapper.ToObject<OrganismRankNetData>(node.netNode.text);
            if (node.onLoadRequestFinish != null)
            {
                node.onLoadRequestFinish(tempData);
            }
        }
        else
        {
            if (node.onLoadRequestError != null)
            {
                node.onLoadRequestError(null);
            }
        }
    }
    #endregion

    
    #region 向服务器获取植物信息
    /// <summary>
    /// The only handler that also calls the fail callback after a parse exception. It logs the raw
    /// response text alongside the message.
    /// </summary>
    private void GetOrgInfoByIdsHandle(NetRequestNode node)
    {
        if (GameManager.GetInstance().NetWorkManager.CheckNetDataException(node))
        {
            try
            {
                OrganismInfoListNetData tempData = JsonMapper.ToObject<OrganismInfoListNetData>(node.FormatResultText);
                if (node.onLoadRequestFinish != null)
                {
                    node.onLoadRequestFinish(tempData);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message + "  netMess:" + node.netNode.text);
                if (node.onLoadRequestError != null)
                {
                    node.onLoadRequestError(null);
                }
            }
        }
        else
        {
            if (node.onLoadRequestError != null)
            {
                node.onLoadRequestError(null);
            }
        }
    }
    #endregion
    /// <summary>
    /// Dispatches on the id given to CreateNetRequest, using 571 to 584, one per action. Responses
    /// with any other id are ignored, and the state argument is not read.
    /// </summary>
    private void ReceiveNetMessageHandle(NetRequestNode netNode, net_state state)
    {
        switch (netNode.ID)
        {
            case 571:
                ImproveQualityHandle(netNode);
                break;
            case 572:
                ResetMatureHandle(netNode);
                break;
            case 573:
                RefreshOrgHpHandle(netNode);
                break;
            case 574:
                LearnSkillHandle(netNode);
                break;
            case 575:
                UpSkillHandle(netNode);
                break;
            case 576:
                StrengthenOrgHandle(netNode);
                break;
            case 577:
                GetEvolCostHandle(netNode);
                break;
            case 578:
                ResetTalentHandle(netNode);
                break;
            case 579:
                UpgradeTalentHandle(netNode);
                break;
            case 580:
                EvolutionOrgansim(netNode);
                break;
            case 581:
                SynthesisOrgansimHandle(netNode);
                break;
            case 582:
                RemoveSkillHandle(netNode);
                break;
            case 583:
                GetFightRankHandle(netNode);
                break;
            case 584:
                GetOrgInfoByIdsHandle(netNode);
                break;
        }
    }

    #endregion

    #region 枚举类

    /// <summary>
    /// Selects the local position and sprite name that CreatePlantIcon applies to the new icon.
    /// </summary>
    public enum IconType
    { 
        OrganismInGraden,
        OrganismInArena,
        OrganismInTerritory,
        OrganismInServerBattle
    }
    #endregion
}

/*
 * Gathers the game's fixed resource-path prefixes and numeric item ids as constants, and supplies
 * static helpers that load assets from Unity's Resources folders or build file paths per platform.
 * The path constants end in '/', so a file name can be appended directly: ResourceSkillIconRoot +
 * "fire" gives "PVZ/Texture/SkillIcon/fire". LoadNameString and LoadKeyWords read text assets
 * through private config paths. LoadResource returns either the loaded asset or a fresh instance
 * of it. The two path builders switch on Application.platform. Every helper is static, so none of
 * them needs an instance.
 */
using System;
using UnityEngine;

public class ResourceManager
{
    /// <summary>
    /// NGUI的盘子图标路径
    /// </summary>
    public const string ResourcePlatIconPathRoot = "PVZ/Texture/PlateIcon/";
    /// <summary>
    /// NGUI的贴图路径
    /// </summary>
    public const string ResourceTexturePathRoot = "PVZ/Texture/";

    /// <summary>
    /// 音效的根路径
    /// </summary>
    public const string ResourceAudioPathRoot = "PVZ/Audio/";

    /// <summary>
    /// NGUI窗口prefabl路径
    /// </summary>
    public const string ResourceWindowPrefabPathRoot = "PVZ/NGUI/";

    /// <summary>
    /// 动画特效路径
    /// </summary>
    public const string ResourceEffectPathRoot = "PVZ/Effect/";

    /// <summary>
    /// 技能图标根路径
    /// </summary>
    public const string ResourceSkillIconRoot = "PVZ/Texture/SkillIcon/";

    /// <summary>
    /// 生物图片根路径
    /// </summary>
    public const string ResourceOrgabismPathRoot = "PVZ/Orgabisms/";

    /// <summary>
    /// 道具图标根路径
    /// </summary>
    public const string ToolIconRootPath = "PVZ/Texture/tool_ico/";

    /// <summary>
    /// 生物道具根路径
    /// </summary>
    public const string ToolOrgRootPath = "PVZ/Texture/org_ico/";

    /// <summary>
    /// 关键字路径
    /// </summary>
    private const string keyWordsPath = "config/keywords";

    /// <summary>
    /// 名称库字符串路径
    /// </summary>
    private const string nameStringPath = "config/NameLibrary";

    /// <summary>
    /// 世界副本场景路径
    /// </summary>
    public const string WorldFuBenRootPath = "PVZ/Texture/FuBenWorld/";

    /// <summary>
    /// 石器副本场景路径
    /// </summary>
    public const string StoreFuBenRootPath = "PVZ/Texture/StoneFuBen/"; 

    
    /// <summary>
    /// 最大玩家等级ID
    /// </summary>
    public const int MaxPlayerLevel = 120;

    //------------------------------------------------------------------
    // 公共道具模块
    //------------------------------------------------------------------

    public const int ToolGoldCoinTextureId = 700;

    /// <summary>
    /// 礼券道具ID
    /// </summary>
    public const int ToolGiftRoll = 1;

    /// <summary>
    /// 金券道具ID
    /// </summary>
    public const int ToolGoldenRollID = 2;

    /// <summary>
    /// 矿泉水Id
    /// </summary>
    public const int ToolWaterBottle = 3;

    /// <summary>
    /// 普通副本挑战书道具ID
    /// </summary>
    public const int ToolNormalLevelChallengeBook = 6;

    /// <summary>
    /// 高级副本挑战书道具ID
    /// </summary>
    public const int ToolHighLevelChallengeBook = 7;

    /// <summary>
    /// 竞技场挑战书道具ID
    /// </summary>
    public const int ToolArenaChallengeBook = 8;

    /// <summary>
    /// 生物资质提升令
    /// </summary>
    public const int ToolQualityRefreshBook = 16;

    /// <summary>
    /// 生物成长提升令Id
    /// </summary>
    public const int ToolGrowRefreshBook = 17;

    /// <summary>
    /// 生命源泉道具ID
    /// </summary>
    public const int ToolSandsOfTime = 18;

    /// <summary>
    /// 石蕊宝箱
    /// </summary>
    public const int ToolShiRenTreasureChests = 101;

    /// <summary>
    /// 月卡ID
    /// </summary>
    public const int ToolVIPMouthCard = 499;

    /// <summary>
    /// 季卡ID
    /// </summary>
    public const int ToolVIPQuarterCard = 500;
    
    /// <summary>
    /// 庄园挑战书
    /// </summary>
    public const int ToolManorChallengeBook = 507;

    /// <summary>
    /// 庄园退出权标示
    /// </summary>
    public const int ToolManorForceQuitBook = 508;

    /// <summary>
    /// 斗技副本挑战书ID
    /// </summary>
    public const int ToolCopyChallengeBook = 612;

    /// <summary>
    /// VIP体验月卡
    /// </summary>
    public const int ToolVipExperienceCard = 775;

    public const int ToolYaoShiShenDian = 834;
    
    public const int ToolShangGuQiShu = 835;
    
    public const int ToolYongHengTianShu = 836;
    
    /// <summary>
    /// 功勋道具
    /// </summary>
    public const int ToolExploit = 850;

    /// <summary>
    /// 庄园宝箱
    /// </summary>
    public const int ToolGardenTreasureBox = 2041;


    //can't change
    public const int SmallNutrientFluid = 9001;

    public const int MediumNutrientFluid = 9002;

    public const int LargeNutrientFluid = 9003;

    public const int FreeNutrientFluid = 9004;

    /// <summary>
    /// With ActivityTaskEndId this names the two ends of an id range; nothing here compares against
    /// them, so whether the end is inclusive is decided where they are used.
    /// </summary>
    public const int ActivityTaskStartId = 3000;

    public const int ActivityTaskEndId = 4000;

    /// <summary>
    /// 勋章Id
    /// </summary>
    public const int Medal = 587;

    /// <summary>
    /// 冰蓝色绽放道具ID
    /// </summary>
    public const int IceBlueFlowerId = 648;

    public const int SmallCatMushRoom = 163;

    /// <summary>
    /// 获取的value是空的，用于序列化数据，搜索dic不存在时的标志
    /// </summary>
    public const string NOT_GET_VALUE = "keyIsEmpty";
	//-------------------------------------------------------------------
	// 公用方法
	//-------------------------------------------------------------------

    public ResourceManager() { }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {

    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
    }

    /// <summary>
    /// The 'as TextAsset' cast turns both a missing asset and an asset of another type into null,
    /// so this returns null rather than throwing, and callers must check for it.
    /// </summary>
    public static string LoadNameString() {
        var cfgObject = Resources.Load(nameStringPath) as TextAsset;
        if (cfgObject != null) {
            return cfgObject.text;
        }

        return null;

    }

    /// <summary>
    /// 加载关键字库内容
    /// </summary>
    public static string LoadKeyWords()
    {
        // Same pattern as LoadNameString: null when the keyword asset is absent or is not a
        // TextAsset, otherwise its full text.
        var cfgObject = Resources.Load(keyWordsPath) as TextAsset;
        if (cfgObject != null)
        {
            return cfgObject.text;
        }

        return null;
    }
	
    /// <summary>
    /// 返回streamAssert文件夹下指定文件名
    /// </summary>
    public static string ReturnStreamingAssetsPath(string filename)
    {
        // Starts empty, so any platform the switch does not list, such as OSXPlayer or Linux, gets
        // string.Empty back.
        string filePath = string.Empty;

        switch (Application.platform)
        {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
                filePath = "file://" + Application.streamingAssetsPath + "/" + filename;
                break;
            //安卓权限不明确，暂时按字符串写
            case RuntimePlatform.Android:
                // On Android streamingAssetsPath already points inside the APK as a jar:file URL,
                // so no scheme is added.
                filePath = Application.streamingAssetsPath + "/" + filename;
                break;
            // 这个主要就是区分PC端和IOS(实质是MAC)
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.OSXEditor:
                filePath = "file://" + Application.streamingAssetsPath + "/" + filename;
                break;
        }
        return filePath;
    }

    /// <summary>
    /// 返回指定文件的路径  filename==xx.xx
    /// </summary>
    public static string ReturnOS_Path(string fileName)
    {
        // Each platform matches at most one of these independent checks. persistentDataPath is the
        // writable per-user folder, while Windows uses dataPath, the game's own data folder (the
        // Assets folder in the editor). Unlisted platforms get string.Empty.
        string filePath = string.Empty;
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            filePath = Application.persistentDataPath + "/" + fileName;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            filePath = Application.persistentDataPath + "/" + fileName;
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            filePath = Application.dataPath + "/" + fileName;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            filePath = Application.persistentDataPath + "/" + fileName;
        }

        return filePath;
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    public static object LoadResource(string path)
    {
        try
        {
            // Yields null without throwing when nothing exists at the path.
            UnityEngine.Object obj = Resources.Load(path);
            if (obj != null)
            {
                // A case-sensitive substring test on the whole path. Anything under
                // ResourceTexturePathRoot, e.g. "PVZ/Texture/PlateIcon/p1", comes back as the
                // shared loaded asset. Other paths, such as those under "PVZ/NGUI/", are cloned,
                // so each call yields a separate object; for a prefab that is a new GameObject in
                // the scene.
                if (!path.Contains("Texture"))
                {
                    obj = (UnityEngine.Object)UnityEngine.Object.Instantiate(obj);
                }
            }
            return obj;
        }
        catch (Exception e)
        {
            // Any exception from loading or instantiating is logged with the path and turned into
            // a null return.
            Debug.LogError("the resource:" + path + " not exist! Please check it." + e.Message);
        }
        return null;
    }
}

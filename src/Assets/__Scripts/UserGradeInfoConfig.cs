/*
 * Loads a table of per-grade player limits from an XML TextAsset in Resources and looks entries up
 * by grade. LoadConfig fills a dictionary keyed by grade. GetUserGradeLimitInfoById and
 * GetUserGradeInfoById do the same lookup and return null for an unknown grade. LoadConfig must
 * run before either lookup, or the dictionary is null and the lookup throws.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

using UnityEngine;

public class UserGradeInfoConfig {

    Dictionary<int, UserGradeInfo> userGradeInfoDic;

    public UserGradeInfo GetUserGradeLimitInfoById(int id) {
        if (userGradeInfoDic.ContainsKey(id)) {
            return userGradeInfoDic[id];
        }
        return null;
    }



    public void LoadConfig() {
        // Resources.Load takes a path relative to a Resources folder without the file extension.
        // If no TextAsset is found, nothing changes.
        string xmlFile = Path.Combine(GameResLoadedConfigSystem.GetInstance().GetResLoadPathName(1, GameResLoadedConfigSystem.info_str), "user_grade_info_config");

        TextAsset ta = Resources.Load(xmlFile) as TextAsset;
        if (ta != null) {
            string xmlContent = ta.text;
            var xml = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities while loading.
            xml.XmlResolver = null;
            xml.LoadXml(xmlContent);

            XmlElement m_rootElement;
            // The expected layout is a root <xml> holding one <object>, whose children are one
            // grade entry each. A missing element gives null here and a NullReferenceException
            // below.
            m_rootElement = (XmlElement)xml.SelectSingleNode("xml");
            XmlNode m_soundNode = m_rootElement.SelectSingleNode("object");

            XmlNodeList m_cNodeList = m_soundNode.ChildNodes;
            // Each load starts a new dictionary. If a bad entry throws partway through, the
            // dictionary keeps only the entries read before it.
            userGradeInfoDic = new Dictionary<int, UserGradeInfo>();
            foreach (XmlNode itemNode in m_cNodeList) {
                // Every entry needs all eight child elements with integer text. A missing one
                // throws NullReferenceException, and non-numeric text throws FormatException.
                int grade = int.Parse(itemNode.SelectSingleNode("grade").InnerText);
                int minExp = int.Parse(itemNode.SelectSingleNode("min_exp").InnerText);
                int maxExp = int.Parse(itemNode.SelectSingleNode("max_exp").InnerText);
                int maxHuntTimes = int.Parse(itemNode.SelectSingleNode("max_hunt_times").InnerText);
                int gardenFriendLandCount = int.Parse(itemNode.SelectSingleNode("garden_friend_land_count").InnerText);
                int gardenOrganismMaxCount = int.Parse(itemNode.SelectSingleNode("garden_organism_max_count").InnerText);
                int maxTerritoryCount = int.Parse(itemNode.SelectSingleNode("territory_total").InnerText);
                int maxWaterTimes = int.Parse(itemNode.SelectSingleNode("water_times_max").InnerText);
                // Water times are capped at 10, so a configured 12 becomes 10.
                if(maxWaterTimes > 10) {
                    maxWaterTimes = 10;
                }
                UserGradeInfo userGradeInfo = new UserGradeInfo(grade, minExp, maxExp, maxHuntTimes, gardenFriendLandCount,gardenOrganismMaxCount,maxTerritoryCount, maxWaterTimes);
                // Writing through the indexer means a repeated grade overwrites the earlier entry
                // instead of throwing.
                userGradeInfoDic[grade] = userGradeInfo;
            }
        }
    }


    public UserGradeInfo GetUserGradeInfoById(int grade) {
        if (userGradeInfoDic.ContainsKey(grade)) {
            return userGradeInfoDic[grade];
        }
        return null;
    }
}




/// <summary>
/// This holds one grade's limits as read from the config. The values are set only in the
/// constructor and exposed through read-only properties.
/// </summary>
public class UserGradeInfo {

    private int grade;
    private int minExp;
    private int maxExp;
    private int maxHuntTimes;
    /// <summary>
    /// 花园中好友土地的数量
    /// </summary>
    private int gardenFriendLandCount;

    /// <summary>
    /// 花园生物栏位数
    /// </summary>
    private int gardenOrganismMaxCount;
    private int maxTerritoryCount;
    private int maxWaterTimes;
    public UserGradeInfo(int grade, int minExp, int maxExp, int maxHuntTimes, int gardenFriendLandCount, int gardenOrganismMaxCount, int maxTerritoryCount, int maxWaterTimes) {
        this.grade = grade;
        this.minExp = minExp;
        this.maxExp = maxExp;
        this.maxHuntTimes = maxHuntTimes;
        this.gardenFriendLandCount = gardenFriendLandCount;
        this.gardenOrganismMaxCount = gardenOrganismMaxCount;
        this.maxTerritoryCount = maxTerritoryCount;
        this.maxWaterTimes = maxWaterTimes;
    }
    public int Grade { get { return grade; } }
    public int MinExp { get { return minExp; } }
    public int MaxExp { get { return maxExp; } }
    public int MaxHuntTimes { get { return maxHuntTimes; } }

    public int GardenFriendLandCount { get { return gardenFriendLandCount; } }
    public int GardenOrganismMaxCount {
        get {
            return gardenOrganismMaxCount;
        }
    }
    public int MaxTerritoryCount {
        get {
            return maxTerritoryCount;
        }
    }
    public int MaxWaterTimes {
        get {
            return maxWaterTimes;
        }
    }
}

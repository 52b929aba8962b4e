using System;

/// <summary>
/// 名称库: 文本资源config/NameLibrary每行是一组用逗号分隔的名字片段,
/// 随机名字由每行各取一个片段依次拼成
/// </summary>
public class NameLibrary
{
    private static NameLibrary instance;

    private readonly string[][] parts;

    private NameLibrary(string text)
    {
        string[] lines = (text ?? string.Empty).Replace("\r", string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        parts = new string[lines.Length][];
        for (int i = 0; i < lines.Length; i++)
        {
            parts[i] = lines[i].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public static NameLibrary GetInstance()
    {
        if (instance == null)
        {
            instance = new NameLibrary(ResourceManager.LoadNameString());
        }
        return instance;
    }

    public string RandomGetName()
    {
        string name = string.Empty;
        foreach (string[] group in parts)
        {
            if (group.Length > 0)
            {
                name += group[UnityEngine.Random.Range(0, group.Length)].Trim();
            }
        }
        return name;
    }
}

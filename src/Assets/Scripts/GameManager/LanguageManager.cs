using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 语言管理: 从文本资源config/language读取"键=文字",按键取文字并填入参数{0},{1}...
/// </summary>
public class LanguageManager : IDisposable, ManagerInterface
{
    private const string languagePath = "config/language";

    private Dictionary<string, string> languages;

    public void Initialize()
    {
        languages = new Dictionary<string, string>();
        TextAsset asset = Resources.Load(languagePath) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("no language file " + languagePath);
            return;
        }
        foreach (string line in asset.text.Split('\n'))
        {
            int split = line.IndexOf('=');
            if (split <= 0 || line.StartsWith("#"))
            {
                continue;
            }
            languages[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r').Replace("\\n", "\n");
        }
    }

    public void Dispose()
    {
        languages = null;
    }

    /// <summary>
    /// 按键取文字,没有该键时返回键本身;没有参数填入的{n}去掉
    /// </summary>
    public string GetLanguageByName(string name, params string[] args)
    {
        string text;
        if (languages == null || !languages.TryGetValue(name, out text))
        {
            text = name;
        }
        for (int i = 0; i < args.Length; i++)
        {
            text = text.Replace("{" + i + "}", args[i]);
        }
        return Regex.Replace(text, @"\{\d+\}", string.Empty);
    }
}

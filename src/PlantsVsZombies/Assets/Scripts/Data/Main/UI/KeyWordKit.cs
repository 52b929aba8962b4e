using System;
using System.Collections.Generic;

/// <summary>
/// 敏感词过滤: 词库为文本资源config/keywords,每行(或逗号分隔)一个词
/// </summary>
public static class KeyWordKit
{
    private static List<string> keyWords;

    /// <summary>
    /// 把文字中的敏感词替换成同样长度的*
    /// </summary>
    public static string replaceKeyWords(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        if (keyWords == null)
        {
            keyWords = new List<string>();
            string words = ResourceManager.LoadKeyWords();
            if (words != null)
            {
                foreach (string word in words.Split(new char[] { '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (word.Trim().Length > 0)
                    {
                        keyWords.Add(word.Trim());
                    }
                }
            }
        }
        foreach (string word in keyWords)
        {
            text = text.Replace(word, new string('*', word.Length));
        }
        return text;
    }
}

/*
 * Reads localization tables from Unity text assets or files and splits them into keys, values,
 * rows and cells. ParseKeyValueLine strips a trailing comment, splits at the first '=', takes an
 * optional [path] prefix off the key and collapses extra slashes, and LoadKeyValueTable runs it
 * over every line into a dictionary. CSV text is split by a quote-aware scanner in which
 * ParseCsvRecords, ReadRecord and CutoutWord share a moving index. SplitRecordsAndFields splits on
 * [ln] and [*] markers, and EscapeNewlines and UnescapeNewlines swap line breaks for a <\n>
 * marker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class TextTableLoader
{
    #region General

    public static Dictionary<string, string> LoadKeyValueTable(TextAsset textAsset)
    {
        // Line endings are normalized to \n first, so CRLF and CR-only text split into lines the
        // same way.
        StringReader reader = new StringReader(Encoding.UTF8.GetString(textAsset.bytes, 0, textAsset.bytes.Length).Replace("\r\n", "\n").Replace("\r", "\n"));
        string line;
        Dictionary<string, string> translations = new Dictionary<string, string>(StringComparer.Ordinal);

        // 遍历每一行
        while ((line = reader.ReadLine()) != null)
        {
            if (ParseKeyValueLine(line, out string key, out string value, out _, out _, out _))
            {
                // Lines with an empty key or an empty value are dropped, and a repeated key
                // overwrites the earlier value, so the last occurrence wins.
                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                {
                    translations[key] = value;
                }
            }
        }
        return translations;
    }

    /// <summary> string: keyStr; string: valueStr; string: groupName; string: comment; string: pathTxt; bool: false-行中没有等号</summary>
    public static bool ParseKeyValueLine(string line, out string keyStr, out string valueStr, out string groupName, out string comment, out string pathTxt)
    {
        keyStr = string.Empty;
        comment = string.Empty;
        groupName = string.Empty;
        pathTxt = string.Empty;
        valueStr = string.Empty;

        // 提取注释
        int commentIndex = line.LastIndexOf("//", StringComparison.Ordinal);
        // The last "//" on the line starts the comment, and everything from it onward is removed
        // before the '=' search.
        if (commentIndex >= 0)
        {
            comment = line.Substring(commentIndex + 2).Trim();
            comment = TextTableLoader.UnescapeNewlines(comment);
            line = line.Substring(0, commentIndex); // 移除注释部分
        }

        // 查找等号位置
        int separatorIndex = line.IndexOf("=", StringComparison.Ordinal);
        // Only the first '=' separates key from value, so any later '=' stays in the value.
        if (separatorIndex < 0)
        {
            return false; // 跳过不符合格式的行
        }

        // 提取 key 部分，并去除前后空格
        keyStr = line.Substring(0, separatorIndex).Trim();

        // 提取 value 部分，去除前后空白
        valueStr = line.Substring(separatorIndex + 1).Trim();
        // A raw line break becomes a literal backslash-n, then <\n> markers become CRLF. For the
        // line [ui]menu\title = Hi<\n>there // top, this gives the comment "top", pathTxt "ui",
        // the key "menu/title" and the value "Hi", CRLF, "there".
        valueStr = valueStr.Replace("\r\n", "\n").Replace("\n", "\\n");
        valueStr = TextTableLoader.UnescapeNewlines(valueStr);

        // 检查是否有路径标识符 [] 并进行处理 
        if (keyStr.Length > 2 && keyStr[0] == '[')
        {
            int bracketEndIndex = keyStr.IndexOf(']');
            if (bracketEndIndex >= 0)
            {
                // The text between the brackets becomes pathTxt, and the untrimmed remainder
                // becomes the key. Without a ']' the key is left unchanged.
                pathTxt = keyStr.Substring(1, bracketEndIndex - 1);
                keyStr = keyStr.Substring(bracketEndIndex + 1);
            }
        }

        CollapseToFirstSlash(ref keyStr);

        return true;
    }

    public static string ReadFileText(string filePath, System.Text.Encoding encoding)
    {
        string text = string.Empty;

        // The using block disposes the reader even if ReadToEnd throws.
        using (StreamReader streamReader = new StreamReader(filePath, encoding))
        {
            text = streamReader.ReadToEnd();
        }

        text = text.Replace("\r\n", "\n");
        text = text.Replace("\r", "\n");

        return text;
    }

    public static List<string[]> ParseCsvRecords(string csvText, char cellSeparChar = ',')
    {
        int index = 0;
        List<string[]> records = new List<string[]>();

        // Each ReadRecord call moves index past one record, so the loop ends once all text is
        // consumed.
        while (index < csvText.Length)
        {
            string[] record = ReadRecord(csvText, ref index, cellSeparChar);
            if (record == null) break;
            records.Add(record);
        }

        return records;
    }

    private static string[] ReadRecord(string csv, ref int index, char cellSeparChar)
    {
        const char Rf = '\n';
        const char Quote = '"';

        int length = csv.Length;
        int start = index;
        var list = new List<string>();
        // mustCutout is true inside a quoted section, where separators and newlines count as cell
        // text.
        bool mustCutout = false;

        while (index < length)
        {
            char __char = csv[index];

            if (mustCutout)
            {
                if (__char == Quote)
                {
                    // Inside quotes, "" is an escaped quote and is skipped, while """ is read as
                    // an escaped quote followed by the closing quote.
                    if (index + 1 < length && csv[index + 1] == Quote)
                    {
                        if (index + 2 < length && csv[index + 2] == Quote)
                        {
                            mustCutout = false;
                            index += 2;
                        }
                        else
                            index++; // 处理 "" 转义
                    }
                    else
                        mustCutout = false;
                }
            }
            else
            {
                // Tracing x,"a,b" with a newline at the end, the comma at index 1 cuts "x", the
                // quoted comma is skipped, and the newline cuts "a,b" and ends the record.
                if (__char == Rf || __char == cellSeparChar)
                {
                    CutoutWord(ref list, ref csv, index, ref start);
                    if (__char == Rf)
                    {
                        // Stepping past the newline starts the next call on the following line.
                        // Because start already equals index, no extra cell is cut below.
                        index++;
                        break;
                    }
                }
                else if (__char == Quote)
                {
                    mustCutout = true;
                }
            }
            index++; // 移动索引
        }

        // This cuts the last cell when the text ends without a newline. A separator at the very
        // end leaves start equal to index, so no empty final cell is added.
        if (index > start)
        {
            CutoutWord(ref list, ref csv, index, ref start); // 处理最后的记录
        }

        return list.ToArray();
    }

    private static void CutoutWord(ref List<string> list, ref string csv, int pos, ref int start)
    {
        string __word = csv.Substring(start, pos - start);
        // start moves past the separator, so the next cell begins after it.
        start = pos + 1;
        // The outer pair is stripped before doubled quotes collapse, so "a""b" in quotes yields
        // a"b and "" yields an empty cell.
        if (__word.Length > 1 && __word[0] == '"' && __word[__word.Length - 1] == '"')
            __word = __word.Substring(1, __word.Length - 2);
        __word = __word.Replace("\"\"", "\"");
        list.Add(__word);
    }

    // 按 [ln] 分行、[*] 分列解析文本，按行返回数据
    public static List<string[]> SplitRecordsAndFields(string csv)
    {
        // 行分隔符
        string[] rowSeparator = new string[] { "[ln]" };
        // 列分隔符
        string[] colSeparator = new string[] { "[*]" };

        // StringSplitOptions.None keeps empty rows and cells. "a[*]b[ln]c" yields the rows [a, b]
        // and [c], and an empty string yields one row holding one empty cell.
        List<string[]> languages = new List<string[]>();

        // 按行分离数据
        string[] languagesIn = csv.Split(rowSeparator, System.StringSplitOptions.None);

        for (int i = 0; i < languagesIn.Length; i++)
        {
            // 按列分割每行数据，并将其添加到结果列表中
            languages.Add(languagesIn[i].Split(colSeparator, System.StringSplitOptions.None));
        }

        return languages;
    }

    public static void CollapseToFirstSlash(ref string line)
    {
        // Backslashes become slashes, then each slash after the first is removed from the end
        // backward, so "a\b/c" becomes "a/b/c" and then "a/bc".
        line = line.Replace('\\', '/');
        int i = line.IndexOf('/');
        if (i < 0)
            return;
        int last;
        while ((last = line.LastIndexOf('/')) != i)
            line = line.Remove(last, 1);
    }
    #endregion

    public static string EscapeNewlines(string input)
    {
        if (string.IsNullOrEmpty(input))
            return string.Empty;

        // CRLF is replaced before CR and LF so that it becomes one marker rather than two. Null or
        // empty input returns an empty string.
        return input.Replace("\r\n", "<\\n>").Replace("\r", "<\\n>").Replace("\n", "<\\n>");
    }

    public static string UnescapeNewlines(string input)
    {
        if (string.IsNullOrEmpty(input))
            return string.Empty;

        // Markers always come back as CRLF, so a lone \n that is escaped and then unescaped
        // returns as \r\n.
        return input.Replace("<\\n>", "\r\n");
    }
}

using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CsvLib
{
    /// <summary>
    /// CSV读取: 逐行解析,每读完一行把该行的字段列表交给回调
    /// </summary>
    public class CsvStreamReader
    {
        public delegate void OnFinishReadLineHandle(ArrayList dataArray);

        /// <summary>
        /// 需要保存配置时保留读到的所有行
        /// </summary>
        private ArrayList rows;

        public CsvStreamReader(string fileName, Encoding encoding, bool keepData, OnFinishReadLineHandle onFinishReadLine)
            : this(File.ReadAllBytes(fileName), encoding, keepData, onFinishReadLine)
        {
        }

        public CsvStreamReader(byte[] data, Encoding encoding, bool keepData, OnFinishReadLineHandle onFinishReadLine)
        {
            if (keepData)
            {
                rows = new ArrayList();
            }
            string text = (encoding ?? Encoding.UTF8).GetString(data).TrimStart('\uFEFF');
            int position = 0;
            while (position < text.Length)
            {
                ArrayList line = ReadLine(text, ref position);
                if (line.Count == 1 && ((string)line[0]).Length == 0)
                {
                    continue;
                }
                if (rows != null)
                {
                    rows.Add(line);
                }
                if (onFinishReadLine != null)
                {
                    onFinishReadLine(line);
                }
            }
        }

        /// <summary>
        /// 读一行: 逗号分隔,引号中的逗号,换行和双写的引号属于字段内容
        /// </summary>
        private static ArrayList ReadLine(string text, ref int position)
        {
            ArrayList fields = new ArrayList();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            while (position < text.Length)
            {
                char c = text[position++];
                if (quoted)
                {
                    if (c != '"')
                    {
                        field.Append(c);
                    }
                    else if (position < text.Length && text[position] == '"')
                    {
                        field.Append('"');
                        position++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else if (c == '\n')
                {
                    break;
                }
                else if (c != '\r')
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            return fields;
        }

        public void ClearData()
        {
            if (rows != null)
            {
                rows.Clear();
            }
        }
    }

    /// <summary>
    /// CSV写入: 按行列设置字段,每次设置后写回文件
    /// </summary>
    public class CsvStreamWriter
    {
        private readonly string fileName;
        private readonly Encoding encoding;
        private readonly List<List<string>> rows = new List<List<string>>();

        public CsvStreamWriter(string fileName, Encoding encoding)
        {
            this.fileName = fileName;
            this.encoding = encoding ?? Encoding.UTF8;
        }

        public string this[int row, int col]
        {
            set
            {
                while (rows.Count <= row)
                {
                    rows.Add(new List<string>());
                }
                List<string> line = rows[row];
                while (line.Count <= col)
                {
                    line.Add(string.Empty);
                }
                line[col] = value;
                Save();
            }
        }

        private void Save()
        {
            StringBuilder builder = new StringBuilder();
            foreach (List<string> line in rows)
            {
                for (int i = 0; i < line.Count; i++)
                {
                    if (i > 0)
                    {
                        builder.Append(',');
                    }
                    string field = line[i] ?? string.Empty;
                    if (field.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0)
                    {
                        field = "\"" + field.Replace("\"", "\"\"") + "\"";
                    }
                    builder.Append(field);
                }
                builder.Append("\r\n");
            }
            File.WriteAllText(fileName, builder.ToString(), encoding);
        }
    }
}

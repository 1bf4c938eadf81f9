/*
 * Fits mixed Chinese and English text into a fixed box of lines by counting width in
 * English-character units. Any char above 127 counts 2, and the rest count 1. IntelligentNewLine
 * measures the text with GetEnglishLength and truncates it with GetEnglishSubString when it
 * exceeds lines times width. It then breaks the text into lines with AutoNewLine. All three use
 * the same width rule, so the units agree across the steps.
 */
using System.Linq;
using System.Text;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.StringOperate
{
    public class StringHelper
    {
        /// <summary>
        /// 智能换行函数，根据每行最大容纳英文字符个数，可容纳行数，截取、分行字符串 2013.2.24
        /// </summary>
        /// <param name="lineString">字符串</param>
        /// <param name="canFillMaxEnglishCharNumberOneLine">一行最大可容纳英文字符数</param>
        /// <param name="canFillLineNumber">可容纳行数</param>
        /// <returns>截取、分行后的字符串</returns>
        public static string IntelligentNewLine(string lineString, int canFillMaxEnglishCharNumberOneLine, int canFillLineNumber)
        {
            // Total capacity in units, e.g. 10 per line and 3 lines gives 30.
            int canFillEnglishNumber = canFillMaxEnglishCharNumberOneLine * canFillLineNumber;
            if (GetEnglishLength(lineString) > canFillEnglishNumber)
            {
                lineString = GetEnglishSubString(lineString, canFillEnglishNumber);//截短语句
            }
            return AutoNewLine(lineString, canFillMaxEnglishCharNumberOneLine);
        }

        /// <summary>
        /// 求字符串实际长度  字母算 1，汉字算2
        /// </summary>
        /// <param name="lineString">用来求长度的字符串</param>
        /// <returns>字符串实际长度（英文字符）</returns>
        public static int GetEnglishLength(string lineString)
        {
            int count = 0;
            //将字符串转化为字符数组
            char[] chars = lineString.ToCharArray();
            //在字符数组中循环，当不为空时统计，大于127是统计汉字个数算2个，小于为英文字符1个
            for (int i = 0; i < chars.Length; i++)
            {
                // Char values 0 to 127 count 1. Any other UTF-16 unit counts 2, including accented
                // Latin letters, so a surrogate pair counts 4.
                if (chars[i] <= 127)
                {
                    count++;
                }
                else
                {
                    count += 2;
                }
            }
            return count;
        }

        /// <summary>
        /// 截取中英混合字符串，根据英文字符个数截取
        /// </summary>
        /// <param name="lineString">截取字符串</param>
        /// <param name="englishNumber">可截取的英文长度</param>
        /// <returns>截取后的字符串</returns>
        public static string GetEnglishSubString(string lineString, int englishNumber)
        {
            int count = 0;
            char[] chars = lineString.ToCharArray();//将字符串转化为字符数组
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] <= 127)//小于127为英文字符
                {
                    count++;
                }
                else//汉字
                {
                    count += 2;
                }
                // A char is kept only while the running total fits. Once the total exceeds the
                // limit, later chars are dropped too, because the count only grows. E.g. limit 5
                // with "ab中文" keeps "ab中" (totals 1, 2, 4) and drops 文 at 6.
                if (count <= englishNumber)
                    sb.Append(chars[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 把字符串分割为规定大小的多行，以\n为行分隔符
        /// </summary>
        /// <param name="lineStr">要分割的字符串</param>
        /// <param name="canFillMaxEnglishChar">每行可容纳最大英文个数</param>
        /// <returns>分割完成的以\n为行分隔符的字符串</returns>
        public static string AutoNewLine(string lineStr, int canFillMaxEnglishChar)
        {
            int count = 0;
            char[] chars = lineStr.ToCharArray();
            StringBuilder sb = new StringBuilder();//用来存储最终的每行以\n为行分隔符的字符串
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] <= 127)
                {
                    count++;
                }
                else
                {
                    count += 2;
                }
                sb.Append(chars[i]);
                // A break is added once a line reaches the limit, so a 2-unit char arriving at
                // limit minus 1 makes that line one unit wider. E.g. limit 3 with "ab中c" gives
                // "ab中\nc". The text ends with a break only if its last line reaches the limit
                // exactly.
                if (count >= canFillMaxEnglishChar)
                {
                    sb.Append("\n");
                    count = 0;
                }
            }
            return sb.ToString();
        }
    }
}

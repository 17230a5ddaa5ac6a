/*
 * Cleans and escapes text for HTML and JavaScript output, splits file paths into folder, name and
 * extension, checks a web link, and trims strings. The class has no fields, so each method works
 * only on its arguments and the methods can be called in any order. ChangeExt builds on
 * GetFileExt, and DispInfo relies on the private EncodeJsString. GetStatement describes only the
 * two filter methods.
 */
using System;

namespace NameFunction
{
    /// <summary>
    /// Helper class with no state. Its empty constructor sets nothing up, so one instance can serve
    /// every call.
    /// </summary>
    public class TFunc
    {
        public TFunc()
        {
        }
        /// <summary>
        /// 过滤文本
        /// </summary>
        /// <param name="sText">需要过滤的文本</param>
        /// <returns>恢复为非敏感文本</returns>
        public string FilterText(string sText)
        {
            //为我们的测试函数
            //功能:替换字符
            string sResult = sText;
            if (!string.IsNullOrEmpty(sResult))
            {
                // \W matches any character that is not a letter, digit or underscore, including
                // spaces and punctuation, so "a b-c!" becomes "abc" while letters such as Chinese
                // characters stay.
                System.Text.RegularExpressions.Regex R = new System.Text.RegularExpressions.Regex(@"\W");
                sResult = R.Replace(sResult, "");
            }

            // Null input comes back as null, unlike FilterText1, which returns an empty string.
            return sResult;
        }
        public string FilterText1(string sText)
        {
            //为我们的测试函数
            //功能:替换字符
             string sResult = sText;
            if (!string.IsNullOrEmpty(sResult))
            {
                 // The four replacements run one after another and "&" itself is left as it is, so
                 // "a<b c" becomes "a&lt;b&nbsp;c".
                 sResult = sResult.Replace(" ", "&nbsp;");
                sResult = sResult.Replace("'", "&#39;");
                sResult = sResult.Replace(">", "&gt;");
                sResult = sResult.Replace("<", "&lt;");

                return sResult;
            }
            return "";

        }
        /// <summary>
        /// 测试URL
        /// </summary>
        /// <param name="sLink">需要进值检测的网址</param>
        /// <returns>提示是否有效</returns>
        public string TestUrl(string sLink)
        {
            string sResult = ""; //返回结果
            System.IO.StreamReader srRead; //流
            System.Net.WebClient wc = new System.Net.WebClient();
            Uri uLink;
            // Only absolute http or https addresses are downloaded. Anything else, including null,
            // gets the same dead-link message as a failed request.
            if (!Uri.TryCreate(sLink, UriKind.Absolute, out uLink)
                || (uLink.Scheme != Uri.UriSchemeHttp && uLink.Scheme != Uri.UriSchemeHttps))
            {
                return ("该网页可能是一个死链接");
            }
            try
            {
                wc.Credentials = System.Net.CredentialCache.DefaultCredentials;
                // The body is decoded as gb2312 whatever the page declares. Any exception while
                // connecting or opening the stream is reported as a dead link.
                srRead = new System.IO.StreamReader(wc.OpenRead(sLink), System.Text.Encoding.GetEncoding("gb2312"));

            }

            catch (Exception)
            {
                return ("该网页可能是一个死链接");
            }


            // The whole page is read into memory and lowercased, so the search for "object" below
            // matches any letter case.
            string sBufferStr = srRead.ReadToEnd().ToLower();
            srRead.Close();
            wc.Dispose();
            // The limit counts decoded characters, not bytes. A 10001-character page returns the
            // size message before the content check runs.
            if (sBufferStr.Length > 10000)
            {
                return "该网页的内容已经大于10Ｋ";
            }
            if (sBufferStr.IndexOf("object") > 0)
            {
                return "该网页可能函有脚本内容";
            }
            // An empty string means the link opened, stayed within the limit and showed no
            // "object" after its first character.
            return sResult;
        }
        /// <summary>
        /// 返回对应函数名的说明!
        /// </summary>
        /// <param name="sFunctionName">函数名</param>
        /// <returns>函数功能</returns>
        public string GetStatement(string sFunctionName)
        {
            //启用Switch语句
            switch (sFunctionName)
            {
                // Matching is case-sensitive, so "filtertext" falls through to the default
                // message.
                case ("FilterText"):
                    return ("替换所有的特殊字符!");
                case ("FilterText1"):
                    return ("替换空格,单引号,大于号,小于号!");
                default:
                    return ("没有找到相关的函数说明!请注意大小写!");
            }

        }
        /// <summary>
        /// 解析文件名
        /// </summary>
        /// <param name="sFileName">根路径</param>
        /// <returns>返回真正的文件名</returns>
        public string GetFileName(string sFileName)
        {
            int nSlashPos = sFileName.LastIndexOf("\\"); //从文件路径中寻找"\"
            // If there is no backslash, or it sits at index 0, the method looks for "/" instead.
            // With no separator of either kind the index stays -1 and the whole string is
            // returned. For example, "C:\a\b.txt" has its last "\" at index 4, giving "b.txt".
            if (nSlashPos < 1)
            {
                nSlashPos = sFileName.LastIndexOf("/"); //从文件路径中寻找"/"
            }
            string sLastFileName = sFileName.Substring(nSlashPos + 1, sFileName.Length - nSlashPos - 1); //得到文件名
            return (sLastFileName);
        }

        /// <summary>
        /// 返回文件路径
        /// </summary>
        /// <param name="sFileName">全文件路径</param>
        /// <returns>只是路径</returns>
        public string GetFolder(string sFileName)
        {
            int nSlashPos = sFileName.LastIndexOf("\\"); //从文件路径中寻找"\"
            if (nSlashPos < 0)
            {
                nSlashPos = sFileName.LastIndexOf("/"); //从文件路径中寻找"/"
            }
            // Math.Max turns a missing separator (-1) into 0, so "b.txt" gives an empty folder.
            // "C:\a\b.txt" gives "C:\a" without the trailing separator.
            string sFolder = sFileName.Substring(0, Math.Max(nSlashPos, 0)); //得到文件夹,没有文件夹时为空
            return (sFolder);
        }
        /// <summary>
        /// 返回文件的后缀
        /// </summary>
        /// <param name="sFileName">全文件名称(路径)</param>
        /// <returns>文件名</returns>
        public string GetFileExt(string sFileName)
        {
            int nSlashPos = sFileName.LastIndexOf("."); //从文件路径中寻找"."
            // With no dot the index is -1 and the whole name comes back. "a.tar.gz" gives "gz",
            // only the part after the last dot.
            string sExt = sFileName.Substring(nSlashPos + 1, sFileName.Length - nSlashPos - 1); //得到文
            return (sExt);
        }

        /// <summary>
        /// 改变文件后缀
        /// </summary>
        /// <param name="sFileName">文件全路径</param>
        /// <param name="sDestExt">强制为什么格式</param>
        /// <returns>得到新文件名</returns>
        public string ChangeExt(string sFileName, string sDestExt)
        {
            //思路:得到后缀及其位置,去掉后缀,换上新后缀
            string sExt = GetFileExt(sFileName);
            // The last occurrence of the extension text is removed and the dot is kept, so
            // sDestExt is appended as given: ("a.txt","htm") gives "a.htm". A name without a dot
            // is treated as all extension, so ("readme","md") gives "md".
            int nExtPos = sFileName.LastIndexOf(sExt);
            sExt = sFileName.Remove(nExtPos, sExt.Length);
            sExt += sDestExt;
            return (sExt);
        }

        /// <summary>
        /// 消息显示函数
        /// 
        ///     Action
        ///     1 弹出消息框
        ///     2 带颜色的消息
        /// </summary>
        /// <param name="sText">文字信息</param>
        /// <param name="nAction">测试的枚举类型</param>
        /// <returns>返回HTML数值</returns>
        public string DispInfo(string sText, int nAction, string sColor)
        {
            // Action 1 ignores sColor. Action 2 HTML-encodes the text and attribute-encodes the
            // colour. Any other value yields an empty string.
            switch (nAction)
            {
                case 1:
                    return ("<script language='javascript'>alert('" + EncodeJsString(sText) + "')</script>");
                case 2:
                    return ("<font color='" + System.Web.HttpUtility.HtmlAttributeEncode(sColor) + "'>" + System.Web.HttpUtility.HtmlEncode(sText) + "</font>");
                default:
                    return ("");
            }
        }

        private static string EncodeJsString(string s)
        {
            // Null or empty text gives an empty alert argument.
            if (string.IsNullOrEmpty(s))
            {
                return "";
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&'
                    || c < 0x20 || c == '\u2028' || c == '\u2029')
                {
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 返回指定长度的字符串
        /// </summary>
        /// <param name="sText">原始字符串</param>
        /// <param name="nLen">指定长度</param>
        /// <returns>指定长度的字符串</returns>
        public string GetLeftString(string sText, int nLen)
        {
            // A length at or above the string length returns the string whole: ("hi",5) gives
            // "hi", while ("hello",3) gives "hel". A negative nLen makes Substring throw.
            if (nLen > sText.Length)
            {
                return (sText);
            }
            return (sText.Substring(0, nLen));
        }

    }
}

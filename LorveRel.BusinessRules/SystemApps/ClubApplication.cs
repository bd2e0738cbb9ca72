/*
 * Turns an entry type and string parameters into an HTML fragment; only type 0 produces text, and
 * any other type returns an empty string.
 */
using System.Net;
using LorveRel.Api;

namespace LorveRel.SystemApps
{
    /// <summary>
    /// 部落的动态：0 加入了部落 [clubId, 部落名]
    /// </summary>
    public class ClubApplication : LorveRelApplication
    {
        public override string GetTrackText(int type, params string[] parameters)
        {
            string result = "";
            switch (type)
            {
                case 0:
                    // 当天追加的每一对 [clubId, 部落名] 都列出，以"，"分隔
                    for (int i = 0; i + 1 < parameters.Length; i += 2)
                    {
                        // Both the URL and the name are HTML-encoded; with ["5","A","9"] only i=0
                        // runs, so an odd trailing value is dropped.
                        result += (i == 0 ? "" : "，") + string.Format("<a href='{0}'>{1}</a>", WebUtility.HtmlEncode("/club/default.aspx?clubId=" + parameters[i]), WebUtility.HtmlEncode(parameters[i + 1]));
                    }
                    result = "加入了部落 " + result;
                    break;
            }
            return result;
        }
    }
}

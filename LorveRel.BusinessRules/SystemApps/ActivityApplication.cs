/*
 * Turns an activity event type and its parameters into HTML text for a feed entry, with one link
 * for each activity named.
 */
using System.Net;
using LorveRel.Api;

namespace LorveRel.SystemApps
{
    /// <summary>
    /// 活动的动态：0 发起，1 报名参加，2 退出 [activityId, 活动名]
    /// </summary>
    public class ActivityApplication : LorveRelApplication
    {
        public override string GetTrackText(int type, params string[] parameters)
        {
            string result = "";
            switch (type)
            {
                case 0:
                    result = "发起了活动 ";
                    break;
                case 1:
                    result = "报名参加了活动 ";
                    break;
                case 2:
                    result = "退出了活动 ";
                    break;
                // An unknown type returns an empty string and never reads the parameters.
                default:
                    return result;
            }
            // 当天追加的每一对 [activityId, 活动名] 都列出，以"，"分隔
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                // Both the URL and the name are HTML-encoded. With type 1 and parameters
                // ["5","Run","8","Swim"], the text is 报名参加了活动 followed by two links joined by "，".
                // A trailing unpaired parameter is skipped.
                result += (i == 0 ? "" : "，") + string.Format("<a href='{0}'>{1}</a>", WebUtility.HtmlEncode("/activity/detail.aspx?activityId=" + parameters[i]), WebUtility.HtmlEncode(parameters[i + 1]));
            }
            return result;
        }
    }
}

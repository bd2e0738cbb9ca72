/*
 * Renders an HTML fragment for friend and profile entries: type 0 links each id/name pair to a
 * homepage URL from ApiHelper, type 1 wraps an image in a link, types 2 to 4 return fixed text,
 * and other types return an empty string.
 */
using System.Net;
using LorveRel.Api;
using LorveRel.BusinessRules;

namespace LorveRel.SystemApps
{
    /// <summary>
    /// 好友与个人资料的动态：0 新朋友 [friendId, 姓名]，1 新头像 [链接, 图片]，2/3/4 修改了基本/详细/联系资料 []
    /// </summary>
    public class FriendApplication : LorveRelApplication
    {
        public override string GetTrackText(int type, params string[] parameters)
        {
            string result = "";
            switch (type)
            {
                case 0:
                    // 当天追加的每一对 [friendId, 姓名] 都列出，以"，"分隔
                    for (int i = 0; i + 1 < parameters.Length; i += 2)
                    {
                        // For ["u1","Ann","u2","Bob"] the loop runs at i=0 and i=2, giving two
                        // encoded links separated by a full-width comma.
                        result += (i == 0 ? "" : "，") + string.Format("<a href='{0}'>{1}</a>", WebUtility.HtmlEncode(ApiHelper.Instance.GetUserHomepageLink(parameters[i])), WebUtility.HtmlEncode(parameters[i + 1]));
                    }
                    result = "和 " + result + " 成为了好友";
                    break;
                case 1:
                    // Expects parameters[0] as the link target and parameters[1] as the image
                    // source; both are HTML-encoded.
                    result = string.Format("<a href='{0}'><img src='{1}' /></a>", WebUtility.HtmlEncode(parameters[0]), WebUtility.HtmlEncode(parameters[1]));
                    result = "更新了头像 " + result;
                    break;
                case 2:
                    result = "修改了基本资料";
                    break;
                case 3:
                    result = "修改了详细资料";
                    break;
                case 4:
                    result = "修改了联系方式";
                    break;
            }
            return result;
        }
    }
}

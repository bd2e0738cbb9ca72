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
                    result = string.Format("<a href='{0}'>{1}</a>", WebUtility.HtmlEncode("/club/default.aspx?clubId=" + parameters[0]), WebUtility.HtmlEncode(parameters[1]));
                    result = "加入了部落 " + result;
                    break;
            }
            return result;
        }
    }
}

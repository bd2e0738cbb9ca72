using System;
using LorveRel.Data;

namespace LorveRel.BusinessRules
{
    /// <summary>
    /// 在线会员：登录后在会话超时之内算作在线；会话结束时由站点调用 Logout。
    /// </summary>
    public class OnlineRules
    {
        public const int m_SessionTimeoutMinutes = 20;

        public static OnlineRules Instance = new OnlineRules();

        private OnlineRules()
        {
        }

        /// <summary>
        /// The sender of the event is the id of the member who left.
        /// </summary>
        public event EventHandler UserLogouted;

        public bool IsUserOnline(string userId)
        {
            User user = UserRules.Instance.GetUserByUserId(userId);
            return user != null && user.LastLoginDateTime > DateTime.Now.AddMinutes(-m_SessionTimeoutMinutes);
        }

        public void Logout(string userId)
        {
            EventHandler handler = UserLogouted;
            if (handler != null)
            {
                handler(userId, EventArgs.Empty);
            }
        }
    }
}

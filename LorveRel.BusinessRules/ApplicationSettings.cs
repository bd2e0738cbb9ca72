/*
 * Holds a single login-service client that every caller in the process shares.
 */
using WindowsLive;

namespace LorveRel.BusinessRules
{
    /// <summary>
    /// 站点设置：登录服务的客户端
    /// </summary>
    public static class ApplicationSettings
    {
        public static WindowsLiveLogin WindowsLiveLogin = new WindowsLiveLogin();
    }
}

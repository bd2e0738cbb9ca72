/*
 * Declares the host services an application can call: recording tracks for a user, looking up
 * users and their links, logos and friends, checking whether a user is online, and sending mail or
 * system messages.
 */
using System;
using System.Collections.Generic;

namespace LorveRel.Api
{
    /// <summary>
    /// The host supplies this through LorveRelAppPool.SetApiHelper; GetApiHelper returns null until
    /// then.
    /// </summary>
    public interface IApiHelper
    {
        /// <summary>
        /// The source is a Type, so LorveRelAppPool.GetApplication(Type) can map it to an
        /// application, whose GetTrackText takes this same type and parameters pair.
        /// </summary>
        void AddTrack(string userId, Type source, int type, string[] parameters);
        void AppendTodayTrack(string userId, Type source, int type, string[] parameters);
        UserBasicData GetUserDataById(string userId);
        string GetCurrentUserId();
        UserBasicData GetCurrentUser();
        string GetUserHomepageLink(string userId);
        string GetUserLogoUrl(string userId);
        List<UserBasicData> GetCurrentUserFriends();
        bool IsUserOnline(string userId);
        void SendMail(string to, string subject, string body, bool isBodyHtml);
        void SendSystemMessage(string systemName, string requestType, string receiverId, string[] parameters);
        string GetUserIdByUserName(string userName);

        event EventHandler UserLogouted;
    }
}

/*
 * Serves as the single shared entry point that pages and applications use to reach users, privacy
 * settings, tracks, mail and system messages, mostly by delegating to the other rule singletons.
 * Every data change goes through the shared data context, so inserts and edits made here are
 * written by the SubmitChanges calls in the track methods. Track content and system message
 * content are both flat strings whose fields are joined with "#####". The constructor subscribes
 * to OnlineRules' logout event and re-raises it through this class's own UserLogouted event,
 * passing the user id on as the sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using System.Data.Linq;
using LorveRel.Data;
using LorveRel.Api;

using System.IO;
using System.Net.Mail;
using System.Net;

namespace LorveRel.BusinessRules
{
    public class ApiHelper : IApiHelper
    {
          
        /// <summary>
        /// Returns LorveRelDataContext.Instance on every access, so all methods here work on one
        /// shared context and see each other's pending changes.
        /// </summary>
        public LorveRelDataContext m_DataContext
        {
            get { return LorveRelDataContext.Instance; }
        }

        /// <summary>
        /// Private so that the static Instance field is the only object, and the logout
        /// subscription to OnlineRules is made only once.
        /// </summary>
        private ApiHelper()
        {
            OnlineRules.Instance.UserLogouted += new EventHandler(Instance_UserLogouted);
        }

        public static ApiHelper Instance = new ApiHelper();

        #region IApiHelper 成员

        /// <summary>
        /// True whenever the request carries a non-empty uid, including a uid equal to the current
        /// user's own id.
        /// </summary>
        public bool IsFriendsPage()
        {
            string uid = GetRequestUserId();

            return uid!="";
            
        }

        public string GetRequestUserId()
        {
            // HttpContext.Request's indexer looks in the query string, form fields, cookies and
            // server variables, so "uid" may come from any of them.
            if (HttpContext.Current.Request["uid"] != null)
            {
                return HttpContext.Current.Request["uid"].ToString();
            }
            return "";
        }

        /// <summary>
        /// Builds the URL of the small logo but returns it only if the PNG exists under the
        /// application's base folder; otherwise it falls back to the default GIF.
        /// </summary>
        public string GetUserLogoUrl(string userId)
        {
            string url = "/upload/logo/s/" + userId + ".png";

            if(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "upload", "logo", "s", userId + ".png")))
            {
                    return url;
            }
                return "/upload/logo/s/default.gif";
        }

        /// <summary>
        /// Same as GetUserLogoUrl, but for the big logo folder "b".
        /// </summary>
        public string GetUserBigLogoUrl(string userId)
        {
            string url = "/upload/logo/b/" + userId + ".png";

            if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "upload", "logo", "b", userId + ".png")))
            {
                return url;
            }
            return "/upload/logo/b/default.gif";
        }

        /// <summary>
        /// Privacy settings are one dash-separated string with a fixed position per type, from
        /// DefaultPage at index 0 to Track at index 10. For example, "1-0-1-..." gives "0" for
        /// RecentVistList. The result is trimmed, and an unknown type or an empty settings string
        /// gives "".
        /// </summary>
        public string GetUserPrivacySetting(string userid, string privacytype)
        {
            User user = UserRules.Instance.GetUserByUserId(userid);
            if (!string.IsNullOrEmpty(user.PrivacySettings))
            {
                string set="";
               string[] privacylist=  user.PrivacySettings.Split('-');
               switch (privacytype)
               {
                   case "DefaultPage":
                       set = privacylist[0];
                       break;
                   case "RecentVistList":
                       set = privacylist[1];
                       break;
                   case "FriendsList":
                       set = privacylist[2];
                       break;
                   case "ProfileBasicInfo":
                       set = privacylist[3];
                       break;
                   case "ProfileDetailInfo":
                       set = privacylist[4];
                       break; 
                   case "MSN":
                       set = privacylist[5];
                       break;

                   case "QQ":
                       set = privacylist[6];
                       break;

                   case "Telephone":
                       set = privacylist[7];
                       break;

                   case "MobilePhone":
                       set = privacylist[8];
                       break;

                   case "Fax":
                       set = privacylist[9];
                       break; 
                   case "Track":
                       set = privacylist[10];
                       break;
                   default:
                       set = "";
                       break;
               }
                return set.Trim();
            }
            return "";
        }

        public bool IsVisible(string curuserid, string curfriendid, string typename)
        {
           
            // The setting that applies is the friend's, not the viewer's, because it is the
            // friend's data being shown.
            string setting = Instance.GetUserPrivacySetting(curfriendid, typename.Trim());

            // An empty setting means visible. "0" hides from everyone, including the owner. "1"
            // shows only to friends and to the owner. Any other value shows to everyone.
            if (!string.IsNullOrEmpty(setting))
            {
                if (setting == "0")
                {
                    return false;
                }
                else if (setting == "1")
                {
                    if (FriendRules.Instance.IsFriend(curuserid, curfriendid) || curuserid == curfriendid)
                    {
                        return true;
                    }

                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
             
            }
            else
            {
                return true;
            }
        }

        public void ChangeSystemMessageRequestType(int messageId, string targetType)
        {
            MessageRules.Instance.ChangeSystemMessageRequestType(messageId, targetType); 
        }

        /// <summary>
        /// Looks up the user's current application for the source type, then records the track
        /// against it.
        /// </summary>
        public void AddTrack(string userId, Type source, int type, string[] parameters)
        {
            UserApplication userApp = ApplicationRules.Instance.GetCurrentUserApplicationByUserIdAndType(userId, source);

            AddTrack(userApp, type, parameters);
        }

        public void AddTrack(UserApplication userApp, int type, string[] parameters)
        {
            //params的转化

            string param = string.Join("#####", parameters);

            Track track = new Track();
            track.TrackContent = param;
            track.TrackDateTime = DateTime.Now;
            track.TrackType = type;
            track.UserApplication = userApp;
            
            m_DataContext.Tracks.InsertOnSubmit(track);
            // A mark is added for the user on every new track, before the submit.
            MarkRules.Instance.AddMarkByUserId(userApp.UserId);
            // ContinueOnConflict makes LINQ to SQL attempt every pending change and report all
            // conflicts together at the end, instead of stopping at the first one.
            m_DataContext.SubmitChanges(ConflictMode.ContinueOnConflict);
        }

        /// <summary>
        /// Keeps one track per application, type and day. The first call of the day inserts it, and
        /// later calls add to it.
        /// </summary>
        public void AppendTodayTrack(string userId, Type source, int type, string[] parameters)
        {
            UserApplication userApp = ApplicationRules.Instance.GetCurrentUserApplicationByUserIdAndType(userId, source);

            IEnumerable<Track> todayTrackQuery = from t in m_DataContext.Tracks
                      where t.UserApplication == userApp && t.TrackType == type && t.TrackDateTime.Date == DateTime.Now.Date
                      select t;

            // SingleOrDefault gives null when no track matches and throws when more than one does.
            // Because this method inserts only when none exists, a day stays at one track.
            Track todayTrack = todayTrackQuery.SingleOrDefault();

            if (todayTrack == null)
            {
                AddTrack(userApp, type, parameters);
            }
            else 
            {
                string param = string.Join("#####", parameters);
                // New entries are put in front of the old ones, so "y" appended to "x" gives
                // "y#####x". The track keeps its original timestamp.
                todayTrack.TrackContent = param + "#####" + todayTrack.TrackContent    ;
             
                m_DataContext.SubmitChanges(ConflictMode.ContinueOnConflict);
            }
        }

        /// <summary>
        /// Like AppendTodayTrack, but today's track is replaced by the new parameters instead of
        /// extended.
        /// </summary>
        public void UpdateTodayTrack(string userId, Type source, int type, string[] parameters)
        {
             UserApplication userApp = ApplicationRules.Instance.GetCurrentUserApplicationByUserIdAndType(userId, source);

             IEnumerable<Track> todayTrackQuery = from t in m_DataContext.Tracks
                                                  where t.UserApplication == userApp && t.TrackType == type && t.TrackDateTime.Date == DateTime.Now.Date
                                                  select t;

             Track todayTrack = todayTrackQuery.SingleOrDefault();

             if (todayTrack == null)
             {
                 AddTrack(userApp, type, parameters);
             }
             else
             {
                 string param = string.Join("#####", parameters);
                 todayTrack.TrackContent = param;
                 // The timestamp moves to now so that the track reflects its latest update. It
                 // stays on the same day, so today's lookup still finds it.
                 todayTrack.TrackDateTime = DateTime.Now;
                 m_DataContext.SubmitChanges(ConflictMode.ContinueOnConflict);
             }
        }

        public UserBasicData GetUserDataById(string userId)
        {
            // The user is looked up by id and turned into the lighter UserBasicData shape that the
            // API returns.
            return UserRules.Instance.GetUserByUserId(userId).ToBasicData();
        }

        public string GetCurrentUserId()
        {
            return UserRules.Instance.GetCurrentUserId();
        }

        public string GetUserIdByUserName(string userName)
        {
            return UserRules.Instance.GetUserIdByUserName(userName);
        }

        public UserBasicData GetCurrentUser()
        {
            return UserRules.Instance.GetCurrentUser().ToBasicData();
        }

        public List<UserBasicData> GetCurrentUserFriends()
        {
            return FriendRules.Instance.GetCurrentUserFriendsBasicData();
        }

        public string GetUserHomepageLink(string userId)
        {
            // Links to the home page with the uid query value that GetRequestUserId later reads
            // back.
            return "/Home/Default.aspx?uid=" + userId;
        }

        public bool IsUserOnline(string userId)
        {
            return OnlineRules.Instance.IsUserOnline(userId);
        }

        /// <summary>
        /// Sends one message through an SmtpClient configured from the mailSettings section of the
        /// config file. Both the message and the client are disposed after the send.
        /// </summary>
        public void SendMail(string to, string subject, string body, bool isBodyHtml)
        {
            using (MailMessage mailMessage=new MailMessage())
            {
                mailMessage.To.Add(to);
                mailMessage.Subject = subject;
                mailMessage.Body = body;

                mailMessage.IsBodyHtml = isBodyHtml;
            
            
            
                using (SmtpClient smtpClient = new SmtpClient())
                {
                    // Mono's SmtpClient takes only host, port and sender from configuration: the delivery
                    // method and pickup folder are applied here, as .NET's SmtpClient applies them.
                    System.Net.Configuration.SmtpSection smtpSettings = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                    smtpClient.DeliveryMethod = smtpSettings.DeliveryMethod;
                    smtpClient.PickupDirectoryLocation = smtpSettings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                    // No default credentials (Mono's SmtpClient doesn't support them): the named account
                    // set below is the one used for sending.
                    smtpClient.UseDefaultCredentials = false;

                    // Sending always uses this fixed named account, whatever the caller passes.
                    NetworkCredential smtpUserInfo = new NetworkCredential("feedback", "<SMTP_PASSWORD>");

                    smtpClient.Credentials = smtpUserInfo;
                    smtpClient.Send(mailMessage);
                }
            }
    
        }

        /// <summary>
        /// Builds "systemName#####requestType#####p1#####p2", with no separator after the last
        /// parameter. With an empty parameter array, the result ends in "#####" after the request
        /// type.
        /// </summary>
        public void SendSystemMessage(string systemName, string requestType, string receiverId, string[] parameters)
        {
            

          
            StringBuilder temp=new StringBuilder();

            temp.Append(systemName);
            temp.Append("#####");
            temp.Append(requestType);
            temp.Append("#####");

            //转换参数
            for (int i = 0; i < parameters.Length; i++)
            {
                temp.Append(parameters[i]);
                if (i < (parameters.Length - 1))
                {
                    temp.Append("#####");
                }
            }

            string messageContent = temp.ToString();

            // The message is stamped with the server's current local time.
            MessageRules.Instance.SendSystemMessage(DateTime.Now, receiverId, messageContent);       
        
        }

        #endregion

        #region Event

        #region UserLogouted 事件

        /// <summary>
        /// Backing delegate for the explicit add and remove accessors of UserLogouted.
        /// </summary>
        private EventHandler m_UserLogouted;
        public event EventHandler UserLogouted
        {
            add { m_UserLogouted += value; }
            remove { m_UserLogouted -= value; }
        }

        /// <summary>
        /// Copying the delegate to a local before the null check means that a handler removed in
        /// between does not cause a null call. The user id is passed as the sender.
        /// </summary>
        private void UserLogouting(string userId)
        {
            EventHandler handler = m_UserLogouted;
            if (handler != null)
            {
                handler(userId, EventArgs.Empty);
            }
        }

        #endregion

        #endregion



        #region eventhandler

        /// <summary>
        /// Relays OnlineRules' logout to this class's subscribers. The cast expects the sender to
        /// be the user id string and throws if it is any other type.
        /// </summary>
        void Instance_UserLogouted(object sender, EventArgs e)
        {
            UserLogouting((string)sender);
        }

       

        

        #endregion

    }
}

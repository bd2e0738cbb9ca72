using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using LorveRel.Api;

namespace LorveRel.Application.WebCast
{
    /// <summary>
    /// 直播聊天室：WebCastChatRoomApp 送來的 Silverlight/IChat/JoinChat (UserId, LessonId) 與
    /// Silverlight/IChat/SayChat (文字，"@heartbeat" 為心跳)
    /// </summary>
    [ServiceContract(Namespace = "Silverlight", SessionMode = SessionMode.Required, CallbackContract = typeof(IChatCallback))]
    public interface IChat
    {
        [OperationContract(IsOneWay = true)]
        void JoinChat(Message receivedMessage);

        [OperationContract(IsOneWay = true)]
        void SayChat(Message receivedMessage);
    }

    /// <summary>
    /// 送給用戶端的一串字串：一則 "@" 通知 ("@Close" 讓它關閉後重新加入)，或頭像、姓名、主頁、
    /// 寫短消息頁、文字五項
    /// </summary>
    public interface IChatCallback
    {
        [OperationContract(IsOneWay = true)]
        void Receive(Message returnMessage);
    }

    /// <summary>
    /// One instance per client session. The seats live in OnlineUsers, keyed by this instance,
    /// which holds the client's callback (Mono's callback proxies don't keep one hash code).
    /// OnlineUsers is not thread safe, so every use of it goes through m_Lock.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class ChatService : IChat
    {
        public static IApiHelper ApiHelperInstance = LorveRelAppPool.Instance.GetApiHelper();

        /// <summary>
        /// OnlineUsers.HeartBeat drops a seat silent for over 12 s while the client beats every
        /// 30 s, so the service beats for its seat every 10 s as long as the client was heard
        /// within its 30 s and those 12 s.
        /// </summary>
        private const int BeatSeconds = 10;
        private const int ClientSilentSeconds = 30 + 12;

        /// <summary>
        /// No page in the site's code writes to a member; its member pages take "uid", as
        /// GetUserHomepageLink's does. The client drops the "~".
        /// </summary>
        private const string SendMessageUrl = "~/Home/SendMessage.aspx?uid=";

        private static object m_Lock = new object();

        private IChatCallback m_Client;
        private Timer m_Timer;
        private DateTime m_LastHeard;

        public void JoinChat(Message receivedMessage)
        {
            List<string> body = receivedMessage.GetBody<List<string>>();
            OnlineUsers.LessonUsers lu = new OnlineUsers.LessonUsers(body[0], body[1]);
            lock (m_Lock)
            {
                m_Client = OperationContext.Current.GetCallbackChannel<IChatCallback>();
                m_LastHeard = DateTime.Now;
                // A seat already held by another connection moves to this one (a reconnect).
                if (!OnlineUsers.Instance.AddForChat(lu, this))
                {
                    return;
                }
                OnlineUsers.Instance.HeartBeat(lu.UserId, lu.LessonId);
                if (m_Timer == null)
                {
                    m_Timer = new Timer(Beat, null, BeatSeconds * 1000, BeatSeconds * 1000);
                    OperationContext.Current.InstanceContext.Closed += Leave;
                }
                Send(m_Client, OperationContext.Current.IncomingMessageVersion, "@您已进入聊天室。");
            }
        }

        public void SayChat(Message receivedMessage)
        {
            string text = receivedMessage.GetBody<string>();
            MessageVersion version = OperationContext.Current.IncomingMessageVersion;
            lock (m_Lock)
            {
                m_LastHeard = DateTime.Now;
                OnlineUsers.LessonUsers lu = OnlineUsers.Instance.GetLessonUsersByClient(this);
                if (lu == null)
                {
                    // Never joined, dropped by HeartBeat or moved to a newer connection.
                    Send(OperationContext.Current.GetCallbackChannel<IChatCallback>(), version, "@Close");
                }
                else if (text == "@heartbeat")
                {
                    OnlineUsers.Instance.HeartBeat(lu.UserId, lu.LessonId);
                }
                else
                {
                    string[] entries = { ApiHelperInstance.GetUserLogoUrl(lu.UserId),
                        ApiHelperInstance.GetUserDataById(lu.UserId).FullName,
                        ApiHelperInstance.GetUserHomepageLink(lu.UserId), SendMessageUrl + lu.UserId, text };
                    foreach (ChatService seat in OnlineUsers.Instance.GetAllUsersForChat(lu.LessonId))
                    {
                        Send(seat.m_Client, version, entries);
                    }
                }
            }
        }

        private void Beat(object state)
        {
            lock (m_Lock)
            {
                OnlineUsers.LessonUsers lu = OnlineUsers.Instance.GetLessonUsersByClient(this);
                if (lu != null && m_LastHeard.AddSeconds(ClientSilentSeconds) >= DateTime.Now)
                {
                    OnlineUsers.Instance.HeartBeat(lu.UserId, lu.LessonId);
                }
            }
        }

        /// <summary>
        /// Frees the seat when the client's session ends, unless a reconnect holds it now.
        /// </summary>
        private void Leave(object sender, EventArgs e)
        {
            lock (m_Lock)
            {
                m_Timer.Dispose();
                OnlineUsers.LessonUsers lu = OnlineUsers.Instance.GetLessonUsersByClient(this);
                if (lu != null)
                {
                    OnlineUsers.Instance.DeleteForChat(lu);
                }
            }
        }

        private static void Send(IChatCallback client, MessageVersion version, params string[] entries)
        {
            client.Receive(Message.CreateMessage(version, "Silverlight/IChatCallback/Receive", new List<string>(entries)));
        }
    }
}

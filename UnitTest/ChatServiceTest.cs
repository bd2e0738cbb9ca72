using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Web;
using LorveRel.Application.WebCast;
using LorveRel.BusinessRules;
using LorveRel.Example;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// The chat service hosted over net.tcp on 127.0.0.1 (standing in for polling duplex);
    /// the clients talk to it as WebCastChatRoomApp does, through raw duplex session channels.
    /// Each client reads all it is sent before it closes: Mono's net.tcp listener accepts no
    /// more connections after a session closes with messages unread.
    /// </summary>
    [TestClass]
    public class ChatServiceTest
    {
        /// <summary>
        /// NetTcpBinding(SecurityMode.None)'s elements but its transaction flow (off there anyway):
        /// Mono's transaction flow channels leave an ambient transaction on the thread that opens
        /// them, and LINQ to SQL would enlist in it.
        /// </summary>
        private static Binding m_Binding = new CustomBinding(new BinaryMessageEncodingBindingElement(), new TcpTransportBindingElement());
        private static ServiceHost m_Host;
        private static string m_Address;

        [ClassInitialize]
        public static void StartHost(TestContext context)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            m_Address = "net.tcp://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/Chat";
            listener.Stop();
            // With a request in HttpContext.Current, Mono reads WCF's configuration as a web
            // site's, which the test host is not.
            HttpContext request = HttpContext.Current;
            HttpContext.Current = null;
            m_Host = new ServiceHost(typeof(ChatService));
            m_Host.AddServiceEndpoint(typeof(IChat), m_Binding, m_Address);
            m_Host.Open();
            HttpContext.Current = request;
        }

        [ClassCleanup]
        public static void StopHost()
        {
            m_Host.Close();
        }

        [TestCleanup]
        public void SignInNewMember()
        {
            Host.SignIn(TestSetup.NewMemberId);
        }

        /// <summary>
        /// Registers a member; the chat then talks outside any request, as WCF's configuration
        /// needs on Mono (see StartHost).
        /// </summary>
        private static string NewMember(string name)
        {
            string userId = TestSetup.NewMember(name);
            HttpContext.Current = null;
            return userId;
        }

        /// <summary>
        /// Opens a channel, joins and reads the join notice.
        /// </summary>
        private static IDuplexSessionChannel Join(string userId, string lessonId)
        {
            IChannelFactory<IDuplexSessionChannel> factory = m_Binding.BuildChannelFactory<IDuplexSessionChannel>();
            factory.Open();
            IDuplexSessionChannel channel = factory.CreateChannel(new EndpointAddress(m_Address));
            channel.Open();
            channel.Send(Message.CreateMessage(channel.GetProperty<MessageVersion>(), "Silverlight/IChat/JoinChat", new List<string> { userId, lessonId }));
            CollectionAssert.AreEqual(new[] { "@您已进入聊天室。" }, Receive(channel));
            return channel;
        }

        private static void Say(IDuplexSessionChannel channel, string text)
        {
            channel.Send(Message.CreateMessage(channel.GetProperty<MessageVersion>(), "Silverlight/IChat/SayChat", text));
        }

        private static List<string> Receive(IDuplexSessionChannel channel)
        {
            return channel.Receive(TimeSpan.FromSeconds(10)).GetBody<List<string>>();
        }

        [TestMethod]
        public void TestSayChat()
        {
            string lessonId = Guid.NewGuid().ToString("N");
            string userA = NewMember("赵一");
            IDuplexSessionChannel a = Join(userA, lessonId);
            IDuplexSessionChannel b = Join(NewMember("钱二"), lessonId);

            Say(a, "大家好");
            string[] entries = { ApiHelper.Instance.GetUserLogoUrl(userA), "赵一", "/Home/Default.aspx?uid=" + userA,
                "~/Home/SendMessage.aspx?uid=" + userA, "大家好" };
            CollectionAssert.AreEqual(entries, Receive(b));
            CollectionAssert.AreEqual(entries, Receive(a));
            a.Close();
            b.Close();
        }

        [TestMethod]
        public void TestHeartBeatKeepsSeat()
        {
            // A says nothing for 13 s: HeartBeat drops seats silent for over 12 s, and B's beat
            // sweeps the lesson, but the service beats for A's seat while A's channel is heard from
            // within its 30 s. The beat itself goes to nobody.
            string lessonId = Guid.NewGuid().ToString("N");
            string userA = NewMember("孙三");
            IDuplexSessionChannel a = Join(userA, lessonId);
            IDuplexSessionChannel b = Join(NewMember("李四"), lessonId);
            Thread.Sleep(13000);
            Say(b, "@heartbeat");
            Say(b, "还在吗");

            Assert.AreEqual("还在吗", Receive(b)[4]);
            Assert.IsTrue(OnlineUsers.Instance.GetUsersByLessonId(lessonId).Contains(userA));
            Assert.AreEqual("还在吗", Receive(a)[4]);
            a.Close();
            b.Close();
        }

        [TestMethod]
        public void TestReconnectAndLeave()
        {
            string lessonId = Guid.NewGuid().ToString("N");
            string userA = NewMember("周五");
            IDuplexSessionChannel old = Join(userA, lessonId);
            IDuplexSessionChannel a = Join(userA, lessonId);
            IDuplexSessionChannel b = Join(NewMember("吴六"), lessonId);

            // The seat moved to the new connection: the old one is told to close, and its leaving
            // keeps the seat where it is.
            Say(old, "旧连接");
            CollectionAssert.AreEqual(new[] { "@Close" }, Receive(old));
            old.Close();
            Thread.Sleep(1000);
            Say(b, "你好");
            Assert.AreEqual("你好", Receive(a)[4]);
            Assert.AreEqual("你好", Receive(b)[4]);

            // Leaving frees the seat.
            OnlineUsers.LessonUsers lu = new OnlineUsers.LessonUsers(userA, lessonId);
            a.Close();
            for (int i = 0; i < 50 && OnlineUsers.Instance.IsContentLessonUser(lu); i++)
            {
                Thread.Sleep(100);
            }
            Assert.IsFalse(OnlineUsers.Instance.IsContentLessonUser(lu));
            b.Close();
        }

        [TestMethod]
        public void TestDeleteFreesChatConnection()
        {
            // A seat dropped by Delete no longer answers for its connection, which may join again.
            OnlineUsers.LessonUsers lu = new OnlineUsers.LessonUsers(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));
            object client = new object();
            OnlineUsers.Instance.AddForChat(lu, client);
            OnlineUsers.Instance.Delete(lu.UserId, lu.LessonId);

            Assert.IsNull(OnlineUsers.Instance.GetLessonUsersByClient(client));
            Assert.IsTrue(OnlineUsers.Instance.AddForChat(lu, client));
        }
    }
}

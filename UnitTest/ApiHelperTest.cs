/*
 * Tests ApiHelper with members made by MemberTest.NewMember, which leaves the new member as the
 * current user, as the GetCurrentUser check shows. The checks cover privacy lookup and visibility,
 * member data and logo URLs, online state and the logout event, mail written to a folder, and the
 * uid read from the request. Cleanup signs the default test member back in after each test.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using LorveRel.BusinessRules;
using LorveRel.Data;
using LorveRel.Example;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// ApiHelper, the host's side of the plug-in API: privacy, member data, logos, online state, mail,
    /// the request's uid and the logout event.
    /// </summary>
    [TestClass]
    public class ApiHelperTest
    {
        [TestCleanup]
        public void Cleanup()
        {
            // Tests such as TestRequestUserId sign in with a query string, which must not leak
            // into the next test.
            Host.SignIn(TestSetup.NewMemberId);
        }

        [TestMethod]
        public void TestPrivacy()
        {
            string friend = MemberTest.NewMember("好友");
            string stranger = MemberTest.NewMember("路人");
            string owner = MemberTest.NewMember("隐私");
            // The setting goes to the signed-in member, here owner, created last; fields are
            // dash-separated and the last one is padded with spaces.
            UserRules.Instance.UpdateUserPrivacySetting("0-1-2-3-4-5-6-7-8-9- 1 ");
            FriendRules.Instance.AcceptFriend(friend, owner);

            Assert.AreEqual("0", ApiHelper.Instance.GetUserPrivacySetting(owner, "DefaultPage"));
            Assert.AreEqual("5", ApiHelper.Instance.GetUserPrivacySetting(owner, "MSN"));
            // Track comes back as "1" from the padded " 1 ", so values are trimmed; an unknown
            // name or a member who set nothing gives "".
            Assert.AreEqual("1", ApiHelper.Instance.GetUserPrivacySetting(owner, "Track"));
            Assert.AreEqual("", ApiHelper.Instance.GetUserPrivacySetting(owner, "Other"));
            Assert.AreEqual("", ApiHelper.Instance.GetUserPrivacySetting(friend, "Track"));

            Assert.IsFalse(ApiHelper.Instance.IsVisible(owner, owner, "DefaultPage"));
            // Names are matched after trimming, so " RecentVistList " behaves as RecentVistList:
            // visible to the friend and the owner, not to a stranger.
            Assert.IsTrue(ApiHelper.Instance.IsVisible(friend, owner, " RecentVistList "));
            Assert.IsTrue(ApiHelper.Instance.IsVisible(owner, owner, "RecentVistList"));
            Assert.IsFalse(ApiHelper.Instance.IsVisible(stranger, owner, "RecentVistList"));
            Assert.IsTrue(ApiHelper.Instance.IsVisible(stranger, owner, "FriendsList"));
            // A name with no privacy field is visible to anyone.
            Assert.IsTrue(ApiHelper.Instance.IsVisible(stranger, owner, "Other"));
            Assert.IsTrue(ApiHelper.Instance.IsVisible(owner, friend, "DefaultPage"));
        }

        [TestMethod]
        public void TestMemberDataAndLogos()
        {
            string a = MemberTest.NewMember("数据");
            Assert.AreEqual("数据" + a, ApiHelper.Instance.GetUserDataById(a).FullName);
            Assert.AreEqual(a, ApiHelper.Instance.GetCurrentUser().UserId);
            Assert.AreEqual("/Home/Default.aspx?uid=" + a, ApiHelper.Instance.GetUserHomepageLink(a));

            Assert.AreEqual("/upload/logo/s/default.gif", ApiHelper.Instance.GetUserLogoUrl(a));
            Assert.AreEqual("/upload/logo/b/default.gif", ApiHelper.Instance.GetUserBigLogoUrl(a));
            foreach (string size in new[] { "s", "b" })
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "upload", "logo", size);
                Directory.CreateDirectory(folder);
                // An empty file is enough: the URL switches from default.gif to the member's own
                // png once the file exists.
                File.WriteAllText(Path.Combine(folder, a + ".png"), "");
            }
            Assert.AreEqual("/upload/logo/s/" + a + ".png", ApiHelper.Instance.GetUserLogoUrl(a));
            Assert.AreEqual("/upload/logo/b/" + a + ".png", ApiHelper.Instance.GetUserBigLogoUrl(a));
        }

        [TestMethod]
        public void TestOnlineAndLogout()
        {
            string a = MemberTest.NewMember("在线");
            Assert.IsFalse(ApiHelper.Instance.IsUserOnline(a));
            UserRules.Instance.UpdateUserLoginInfomation();
            Assert.IsTrue(ApiHelper.Instance.IsUserOnline(a));
            // 21 minutes since the last login puts the member outside the online window, so
            // IsUserOnline turns false.
            UserRules.Instance.GetCurrentUser().LastLoginDateTime = DateTime.Now.AddMinutes(-21);
            LorveRelDataContext.Instance.SubmitChanges();
            Assert.IsFalse(ApiHelper.Instance.IsUserOnline(a));

            object sender = null;
            EventHandler handler = (s, e) => sender = s;
            ApiHelper.Instance.UserLogouted += handler;
            OnlineRules.Instance.Logout(a);
            ApiHelper.Instance.UserLogouted -= handler;
            // The logout event passes the user id as its sender.
            Assert.AreEqual(a, sender);
        }

        [TestMethod]
        public void TestSendMail()
        {
            Directory.CreateDirectory("/tmp/lorverel-mail");
            // A fresh address makes only this message match, however many mails earlier runs left
            // in the folder.
            string to = Guid.NewGuid().ToString("N") + "@mail.example";
            // The host's part: once a request context is made, Mono's System.Web reads configuration
            // as a hosted site's web.config, which this test host hasn't; the host's .config is read
            // by the client configuration system for the call.
            FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object webConfig = field.GetValue(null);
            field.SetValue(null, Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true));
            try
            {
                ApiHelper.Instance.SendMail(to, "主题", "<b>正文</b>", true);
            }
            finally
            {
                // Restoring in finally puts the web configuration back even if SendMail throws.
                field.SetValue(null, webConfig);
            }
            Assert.AreEqual(1, Directory.GetFiles("/tmp/lorverel-mail").Count(f => File.ReadAllText(f).Contains(to)));
        }

        [TestMethod]
        public void TestRequestUserId()
        {
            string a = Guid.NewGuid().ToString("N");
            // The uid in the query string is what GetRequestUserId returns and what makes
            // IsFriendsPage true; without it both give "" and false.
            Host.SignIn(TestSetup.NewMemberId, "uid=" + a);
            Assert.AreEqual(a, ApiHelper.Instance.GetRequestUserId());
            Assert.IsTrue(ApiHelper.Instance.IsFriendsPage());
            Host.SignIn(TestSetup.NewMemberId);
            Assert.AreEqual("", ApiHelper.Instance.GetRequestUserId());
            Assert.IsFalse(ApiHelper.Instance.IsFriendsPage());
        }
    }
}

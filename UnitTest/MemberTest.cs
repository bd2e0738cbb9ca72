/*
 * Tests UserRules on members registered against the shared database, which the rules reach through
 * the signed-in member rather than through a user id argument. Each test registers its own member,
 * so unique names and e-mails keep tests apart, and the cleanup signs the unregistered test member
 * back in. Profile edits are checked both on the stored rows and on the feed tracks that
 * FriendApplication writes for them, which FriendTracks picks out by track type.
 */
using System;
using System.Linq;
using System.Web;
using LorveRel.BusinessRules;
using LorveRel.Data;
using LorveRel.Example;
using LorveRel.SystemApps;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// UserRules: registration, e-mail uniqueness, the profile edits and their feed tracks, login
    /// information, the signed-in member and the place lookups.
    /// </summary>
    [TestClass]
    public class MemberTest
    {
        /// <summary>
        /// Tests query the same LorveRelDataContext.Instance that the rules use, so entities the
        /// rules change show their new values without reloading.
        /// </summary>
        private static LorveRelDataContext Db { get { return LorveRelDataContext.Instance; } }

        [TestCleanup]
        public void Cleanup()
        {
            // Puts back the signed-in member that TestSetup leaves for the rest of the run, since
            // every test here signs someone else in.
            Host.SignIn(TestSetup.NewMemberId);
        }

        /// <summary>
        /// A new member with a unique name, registered and signed in.
        /// </summary>
        public static string NewMember(string name)
        {
            string id = Guid.NewGuid().ToString("N");
            // The id is appended to the name because other tests look members up by full name, and
            // names must not collide across runs.
            TestSetup.Register(id, name + id);
            return id;
        }

        public static Track[] FriendTracks(string userId, int type)
        {
            // Only tracks written under FriendApplication's user application count, so tracks of
            // other applications with the same type number are left out.
            return Db.Tracks.Where(t => t.UserApplication.UserId == userId && t.TrackType == type
                && t.UserApplication.Application.ClassName == typeof(FriendApplication).FullName).ToArray();
        }

        [TestMethod]
        public void TestRegisterGivesDefaultApplications()
        {
            string id = Guid.NewGuid().ToString("N");
            Host.SignIn(id);
            // Before registration the signed-in id has no user row, so the check returns null.
            Assert.IsNull(UserRules.Instance.IsUserRegisted());
            UserRules.Instance.InsertUserBasicInfo("注册" + id, id + "@mail.example", false, new DateTime(1985, 3, 4), "C#", "自我介绍");

            User user = UserRules.Instance.IsUserRegisted();
            Assert.AreEqual("注册" + id, user.FullName);
            Assert.AreEqual(id, UserRules.Instance.GetCurrentUser().UserId);
            Assert.AreEqual(id, UserRules.Instance.GetUserIdByUserName("注册" + id));
            int[] defaults = Db.Applications.Where(a => a.IsDefault).Select(a => a.ApplicationId).OrderBy(a => a).ToArray();
            // A new member gets exactly the default applications; both id lists are sorted so that
            // order does not matter.
            CollectionAssert.AreEqual(defaults, Db.UserApplications.Where(ua => ua.UserId == id).Select(ua => ua.ApplicationId).OrderBy(a => a).ToArray());
        }

        [TestMethod]
        public void TestEmailUnique()
        {
            string other = NewMember("邮箱");
            string id = NewMember("邮箱");
            // The taken address is padded with spaces and still counts as taken, so the check
            // ignores surrounding white space.
            Assert.IsFalse(UserRules.Instance.EmailUnique(" " + other + "@mail.example "));
            Assert.IsTrue(UserRules.Instance.EmailUnique("nobody" + id + "@mail.example"));
            // NewMember leaves id signed in, so its own address passes the except-self check while
            // the other member's does not.
            Assert.IsTrue(UserRules.Instance.EmailUniqueExceptSelf(id + "@mail.example"));
            Assert.IsFalse(UserRules.Instance.EmailUniqueExceptSelf(other + "@mail.example"));
        }

        [TestMethod]
        public void TestProfileEditsWriteTracks()
        {
            string id = NewMember("资料");
            UserRules.Instance.UpdateUserBasicInfo("new" + id + "@mail.example", false, new DateTime(1990, 1, 2), "Java", "改");
            User user = UserRules.Instance.GetUserByUserId(id);
            Assert.AreEqual("new" + id + "@mail.example", user.Email);
            Assert.AreEqual("Java", user.FavoriteTechnical);
            // Track type 2 follows the basic-info edit; types 3 and 4 below follow the detail and
            // contact edits, and type 1 the photo.
            Assert.AreEqual(1, FriendTracks(id, 2).Length);

            Assert.IsFalse(UserRules.Instance.UserDetailInfoExisted(id));
            UserRules.Instance.InsertUserDetailInfo(4, 5, "公司", 1, 2, 6, "地址", "部门", 3, "100000", 1, "blog");
            Assert.IsTrue(UserRules.Instance.UserDetailInfoExisted(id));
            UsersDetail detail = Db.UsersDetails.Single(d => d.UserId == id);
            Assert.AreEqual(1, detail.CompanyTypeId);
            Assert.AreEqual(3, detail.TitleId);
            Assert.AreEqual(1, user.CityId);
            // The 999 ids given for the sixth and eleventh arguments come back as a null
            // CompanyScale and a null CityId, as checked below.
            UserRules.Instance.UpdateUserDetailInfo(5, 4, "新公司", 2, 1, 999, "地址", "部门", 3, "100000", 999, "blog");
            Assert.AreEqual(2, detail.CompanyTypeId);
            Assert.AreEqual(5, detail.EduBackground);
            Assert.IsNull(detail.CompanyScale);
            Assert.IsNull(user.CityId);
            Assert.AreEqual(1, FriendTracks(id, 3).Length);

            Assert.IsFalse(UserRules.Instance.UserContactInfoExisted(id));
            UserRules.Instance.InsertUserContactInfo("123", "msn", "010", "139", "fax");
            Assert.IsTrue(UserRules.Instance.UserContactInfoExisted(id));
            UserRules.Instance.UpdateUserContactInfo("456", "msn2", "020", "138", "fax2");
            UsersContact contact = Db.UsersContacts.Single(c => c.UserId == id);
            Assert.AreEqual("456", contact.QQ);
            Assert.AreEqual("138", contact.MobilePhone);
            Assert.AreEqual(1, FriendTracks(id, 4).Length);

            UserRules.Instance.UpdateCurUserImageSrc();
            Assert.AreEqual(id + ".png", user.PhotoFileName);
            // The photo track's content joins the member's home page link and the default small
            // logo path with "#####".
            Assert.AreEqual("/Home/Default.aspx?uid=" + id + "#####/upload/logo/s/default.gif", FriendTracks(id, 1).Single().TrackContent);

            UserRules.Instance.UpdateUserPrivacySetting("0-1-2-3-4-5-6-7-8-9-10");
            Assert.AreEqual("0-1-2-3-4-5-6-7-8-9-10", Db.Users.Where(u => u.UserId == id).Select(u => u.PrivacySettings).Single());
        }

        [TestMethod]
        public void TestLoginInformation()
        {
            string id = NewMember("登录");
            // The time is taken one second early so that a login stamped within the same second
            // still passes the >= check.
            DateTime before = DateTime.Now.AddSeconds(-1);
            UserRules.Instance.UpdateUserLoginInfomation();
            UserRules.Instance.UpdateUserLoginInfomation();
            User user = Db.Users.Single(u => u.UserId == id);
            // The new member starts with no visits, so the two calls count to exactly 2.
            Assert.AreEqual(2, user.VisitTotal);
            Assert.IsTrue(user.LastLoginDateTime >= before);
        }

        [TestMethod]
        public void TestNobodySignedIn()
        {
            Host.SignIn(null);
            Assert.IsFalse(UserRules.Instance.IsCurrentUserLogined);
            // With no HTTP context at all, the property still answers false.
            HttpContext.Current = null;
            Assert.IsFalse(UserRules.Instance.IsCurrentUserLogined);
            // ThrowsException matches only the exact type, so GetCurrentUserId must throw a plain
            // Exception when nobody is signed in.
            Assert.ThrowsException<Exception>(() => UserRules.Instance.GetCurrentUserId());
        }

        [TestMethod]
        public void TestProvincesAndCities()
        {
            Assert.IsTrue(UserRules.Instance.GetProvinces().Any(p => p.ProvinceId == 1));
            // Single also checks that province 1 has exactly one city in the seed data.
            Assert.AreEqual(1, UserRules.Instance.GetCitiesByProvinceId(1).Single().CityId);
            Assert.AreEqual(1, UserRules.Instance.GetProvinceByCityId(1).ProvinceId);
            // An unknown city id gives null rather than an exception.
            Assert.IsNull(UserRules.Instance.GetCityByCityId(999));
        }
    }
}

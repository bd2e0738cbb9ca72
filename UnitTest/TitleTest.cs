/*
 * Tests TitleRules: creating, renaming, giving an icon to and deleting a title, then awarding
 * titles to a member and taking them away again. A member's titles are kept as ids joined by "-"
 * in the user's TitleId string, and the test reads that string back after every change.
 * Registering the member signs them in, so the cleanup signs the unregistered test member back in.
 */
using System;
using System.Linq;
using LorveRel.BusinessRules;
using LorveRel.Example;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// 称号
    /// </summary>
    [TestClass]
    public class TitleTest
    {
        [TestCleanup]
        public void Cleanup()
        {
            Host.SignIn(TestSetup.NewMemberId);
        }

        [TestMethod]
        public void TestTitles()
        {
            TitleRules.Instance.InsertTitle("技术达人");
            // GetNewTitleId gives the id of the title just inserted, which the rest of the test
            // works with.
            int titleId = TitleRules.Instance.GetNewTitleId();

            Assert.AreEqual("技术达人", TitleRules.Instance.GetTitleInfoById(titleId).Name);
            Assert.IsTrue(TitleRules.Instance.GetTitles().Any(t => t.TitleId == titleId));
            TitleRules.Instance.UpdateTitle(titleId, "技术专家");
            TitleRules.Instance.UpdateTitleIcon(titleId, "star.png");
            Assert.AreEqual("技术专家", TitleRules.Instance.GetTitleInfoById(titleId).Name);
            // The stored icon is the bare file name, and GetTitleIcon puts the TitleIcon upload
            // folder in front of it.
            Assert.AreEqual("/upload/TitleIcon/star.png", TitleRules.Instance.GetTitleIcon(TitleRules.Instance.GetTitleInfoById(titleId).Icon));
            TitleRules.Instance.DeleteTitle(titleId);
            // A deleted title reads back as null.
            Assert.IsNull(TitleRules.Instance.GetTitleInfoById(titleId));
        }

        [TestMethod]
        public void TestUserTitles()
        {
            string userId = Guid.NewGuid().ToString("N");
            TestSetup.Register(userId, "蒋");
            Func<string> titles = () => UserRules.Instance.GetUserByUserId(userId).TitleId;

            // Awards add to the end of the list: 3, then 3-7, then 3-7-9-11.
            TitleRules.Instance.AdwardTitleToUser(userId, 3);
            Assert.AreEqual("3", titles());
            TitleRules.Instance.AdwardTitleToUser(userId, 7);
            Assert.AreEqual("3-7", titles());
            TitleRules.Instance.AdwardTitleToUser(userId, 9);
            TitleRules.Instance.AdwardTitleToUser(userId, 11);

            // Removing a title from the middle, the end or the front keeps the remaining ids in
            // their order and joined by single dashes.
            TitleRules.Instance.DeleteTitleToUser(userId, "7");
            Assert.AreEqual("3-9-11", titles());
            TitleRules.Instance.DeleteTitleToUser(userId, "11");
            Assert.AreEqual("3-9", titles());
            // A title the member doesn't hold leaves his titles as they are.
            TitleRules.Instance.DeleteTitleToUser(userId, "5");
            Assert.AreEqual("3-9", titles());
            TitleRules.Instance.DeleteTitleToUser(userId, "3");
            Assert.AreEqual("9", titles());
            TitleRules.Instance.DeleteTitleToUser(userId, "5");
            Assert.AreEqual("9", titles());
            TitleRules.Instance.DeleteTitleToUser(userId, "9");
            // Removing the last title leaves TitleId null, not an empty string.
            Assert.IsNull(titles());
        }
    }
}

/*
 * Checks the seeded mark levels and the daily mark rule through MarkRules against the shared
 * database. Results are read back both from tracked entities, which the rules change in place, and
 * from a fresh LorveRelDataContext, which shows what was saved. TestMarkLevels adds, edits and
 * deletes a level above the seeded top one and ends with the same level count it started with.
 * TestAddMark takes one new member through the daily limit and the change of day.
 */
using System;
using System.Linq;
using LorveRel.BusinessRules;
using LorveRel.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// 积分等级与每日积分；种子里的四个等级：0–99 (5)、100–499 (10)、500–1999 (20)、2000 以上 (30)
    /// </summary>
    [TestClass]
    public class MarkTest
    {
        [TestMethod]
        public void TestMarkLevels()
        {
            int count = MarkRules.Instance.GetMarkCount();
            Mark top = MarkRules.Instance.GetLastMarkLevel();
            Assert.AreEqual(2000, top.DownLimitMark);
            Assert.AreEqual("新手上路", MarkRules.Instance.GetLevelInfoByTotalMark(0).Title);
            Assert.AreEqual("初级会员", MarkRules.Instance.GetLevelInfoByTotalMark(100).Title);

            MarkRules.Instance.InsertMarkLevel(100000, "专家", 40);
            Mark added = MarkRules.Instance.GetLastMarkLevel();
            Assert.AreEqual(count + 1, MarkRules.Instance.GetMarkLevel().Count());
            // top is the tracked row the rules changed, so adding a level from 100000 has closed
            // its open range at 100000 − 1 = 99999.
            Assert.AreEqual(99999, top.UpLimitMark);
            Assert.AreEqual("专家", MarkRules.Instance.GetLevelInfoByTotalMark(100000).Title);
            MarkRules.Instance.UpdateMarkInfo(added.MarkId, "大师", 50);
            Assert.AreEqual(50, MarkRules.Instance.GetMarkInfoByMarkId(added.MarkId).EveryDayLimitMark);

            MarkRules.Instance.DeleteMark(added.MarkId);
            Assert.AreEqual(count, MarkRules.Instance.GetMarkCount());
            // Deleting the highest level opens the range of the level below it again: its
            // UpLimitMark reads back as null.
            Assert.IsNull(new LorveRelDataContext().Marks.Single(m => m.MarkId == top.MarkId).UpLimitMark);

            // Unlike InsertMarkLevel, this variant leaves the former top level's UpLimitMark null,
            // as the next assertion checks.
            MarkRules.Instance.InsertMarkLevel_LastHaveUpLimit(100000, "专家", 40);
            added = MarkRules.Instance.GetLastMarkLevel();
            Assert.IsNull(top.UpLimitMark);
            MarkRules.Instance.DeleteMark(added.MarkId);
        }

        [TestMethod]
        public void TestAddMark()
        {
            string userId = Guid.NewGuid().ToString("N");
            TestSetup.Register(userId, "沈");
            User user = UserRules.Instance.GetUserByUserId(userId);

            MarkRules.Instance.AddMarkByUserId(userId);
            Assert.AreEqual(1, user.GrandTotalMark);
            Assert.AreEqual(1, user.TodayMark);
            // A fresh context shows the added mark was saved, not only set on the tracked entity.
            Assert.AreEqual(1, new LorveRelDataContext().Users.Single(u => u.UserId == userId).GrandTotalMark);

            // 5 is the daily limit of the 0–99 level, so this call adds nothing.
            user.TodayMark = 5;
            MarkRules.Instance.AddMarkByUserId(userId);
            Assert.AreEqual(1, user.GrandTotalMark);

            // A last update on an earlier day resets today's count before the point is added: the
            // total goes to 2 and today's count to 1.
            user.LastUpdateMarkDateTime = DateTime.Now.AddDays(-1);
            MarkRules.Instance.AddMarkByUserId(userId);
            Assert.AreEqual(2, user.GrandTotalMark);
            Assert.AreEqual(1, user.TodayMark);

            // At 150 the member is in the 100–499 level, whose limit is 10: the first call takes 9
            // to 10 and the total to 151, and the second call is refused.
            user.GrandTotalMark = 150;
            user.TodayMark = 9;
            MarkRules.Instance.AddMarkByUserId(userId);
            MarkRules.Instance.AddMarkByUserId(userId);
            Assert.AreEqual(151, user.GrandTotalMark);
            Assert.AreEqual(10, new LorveRelDataContext().Users.Single(u => u.UserId == userId).TodayMark);
        }
    }
}

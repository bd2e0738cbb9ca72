/*
 * Checks that a feedback row is stored with its type, contact and user id, and that object types
 * and technologies are found even when their keys carry spaces.
 */
using System;
using System.Linq;
using LorveRel.BusinessRules;
using LorveRel.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// FeedBackRules and DictionaryRules.
    /// </summary>
    [TestClass]
    public class DictionaryTest
    {
        [TestMethod]
        public void TestInsertFeedBack()
        {
            // A unique content string lets Single find the row again.
            string content = "反馈" + Guid.NewGuid().ToString("N");
            FeedBackRules.Instance.InsertFeedBack(2, content, "qq:1", "c180360bef7a4ffe5b514285aba649e3");
            Feedback row = LorveRelDataContext.Instance.Feedbacks.Single(f => f.Content == content);
            // The type is stored as a short.
            Assert.AreEqual((short)2, row.FeedbackType);
            Assert.AreEqual("qq:1", row.Contact);
            Assert.AreEqual("c180360bef7a4ffe5b514285aba649e3", row.UserId);
        }

        [TestMethod]
        public void TestDictionariesAndTechnologies()
        {
            // The spaces around the key don't stop the match.
            Assert.AreEqual(1, DictionaryRules.Instance.GetObjectTypes(" CompanyType ").Single().DictionaryId);

            string type = "Tech" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The lower bound of 100000 keeps id - 1 positive. The random id and the guid-based
            // type make clashes with earlier rows unlikely.
            int id = new Random().Next(100000, int.MaxValue);
            LorveRelDataContext.Instance.Technologies.InsertOnSubmit(new Technology { TechnologyID = id, TechnologyType = type, TechnologyValue = "LINQ" });
            LorveRelDataContext.Instance.Technologies.InsertOnSubmit(new Technology { TechnologyID = id - 1, TechnologyType = type, TechnologyValue = "WCF" });
            LorveRelDataContext.Instance.SubmitChanges();

            // The trailing space after the type still matches both rows.
            CollectionAssert.AreEquivalent(new[] { "LINQ", "WCF" }, DictionaryRules.Instance.GetTechnologies(type + " ").Select(t => t.TechnologyValue).ToArray());
            Assert.AreEqual("LINQ", DictionaryRules.Instance.GetTechnologyValue(id));
            // A negative id has no row and gives null.
            Assert.IsNull(DictionaryRules.Instance.GetTechnologyValue(-id));
        }
    }
}

/*
 * Exercises the web-cast plug-in's BusinessRules: live and download reservations, play and
 * download visits with their view counts, a member's reserving, reserved and visited lists, the
 * lesson search driven by a NameValueCollection, the per-lesson lookups, the latest-lesson query,
 * and the feed text these write. Lessons and their series and product attributes go in straight
 * through GarmeZaDataContext, each helper using its own context, and tests re-read through a new
 * context to see changes. Random name tags and far-future dates keep each test to its own rows.
 * Actions are credited to the member signed in last, and Cleanup resets the session afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Threading;
using LorveRel.Application.WebCast;
using LorveRel.BusinessRules;
using LorveRel.Example;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WebCastRules = LorveRel.Application.WebCast.BusinessRules;

namespace UnitTest
{
    /// <summary>
    /// 网络课程插件：预约、观看、课程列表与查询、动态文本。GarmeZa 没有种子行，课程和属性由测试写入，
    /// 如管理工具那样。
    /// </summary>
    [TestClass]
    public class WebCastTest
    {
        /// <summary>
        /// Series ids are drawn from here in steps of 10 through Interlocked.Add, so two series
        /// never share an id and series + 1 stays free for the matching product attribute.
        /// </summary>
        private static int s_AttValId = 90000;

        [TestCleanup]
        public void Cleanup()
        {
            Host.SignIn(TestSetup.NewMemberId);
        }

        /// <summary>
        /// Inserts one lesson with a new 32-character Guid id and its product attribute id set to
        /// seriesId + 1.
        /// </summary>
        private static Lesson NewLesson(string name, DateTime episodeTime, int seriesId, string speaker, string onLineUrl, string videoDLUrl, bool isDelete)
        {
            Lesson lesson = new Lesson
            {
                LessonId = Guid.NewGuid().ToString("N"), LessonName = name, EpisodeTime = episodeTime, SeriesAttValId = seriesId,
                ProductsAttValId = seriesId + 1, Speaker = speaker, OnLineUrl = onLineUrl, VideoDLUrl = videoDLUrl, IsDelete = isDelete
            };
            GarmeZaDataContext db = new GarmeZaDataContext();
            db.Lessons.InsertOnSubmit(lesson);
            db.SubmitChanges();
            return lesson;
        }

        /// <summary>
        /// Marks a lesson deleted after the fact, so it can be reserved and visited while still
        /// visible and then be seen dropping out of the lists.
        /// </summary>
        private static void SetDeleted(string lessonId)
        {
            GarmeZaDataContext db = new GarmeZaDataContext();
            db.Lessons.Single(l => l.LessonId == lessonId).IsDelete = true;
            db.SubmitChanges();
        }

        /// <summary>
        /// Text of the member's newest feed entry, asking TrackRules for one, or null when the feed
        /// is empty.
        /// </summary>
        private static string FeedText(string userId)
        {
            foreach (object entry in (IEnumerable)TrackRules.Instance.GetTrackByUserId(userId, 1))
            {
                return (string)TestSetup.Value(entry, "text");
            }
            return null;
        }

        /// <summary>
        /// Lesson names in list order; the selector reaches the Lesson of a reservation or visit
        /// row.
        /// </summary>
        private static string[] Names<T>(IEnumerable<T> rows, Func<T, Lesson> lesson)
        {
            return rows.Select(r => lesson(r).LessonName).ToArray();
        }

        [TestMethod]
        public void TestReserveAndVisitLesson()
        {
            string me = TestSetup.NewMember("课程甲");
            Lesson first = NewLesson("第一课", DateTime.Now.AddDays(1), 1, "讲师", null, null, false);
            Lesson second = NewLesson("第二课", DateTime.Now.AddDays(2), 1, "讲师", null, null, false);
            GarmeZaDataContext db = new GarmeZaDataContext();
            // Starts the second lesson at 5 views, so its single play visit below shows as 5 → 6.
            db.Lessons.Single(l => l.LessonId == second.LessonId).ViewCount = 5;
            db.SubmitChanges();

            WebCastRules.Instance.ReserveLiveLesson(me, first.LessonId);
            // Feed text is stored encoded, so it is HTML-decoded before the comparison.
            Assert.AreEqual("预约了课程 <a href='/WebCast/Default.aspx'>第一课</a> 的直播", WebUtility.HtmlDecode(FeedText(me)));
            Reservation reservation = new GarmeZaDataContext().Reservations.Single(r => r.UserId == me);
            // A live reservation is type 1; the download reservation below is type 2.
            Assert.AreEqual(1, reservation.ReservationType);
            Assert.AreEqual(1, WebCastRules.Instance.GetReservationTypeByLessonId(first.LessonId));
            // The pause gives the repeated live reservation a later timestamp, and Single then
            // shows the existing row was updated rather than a second one added.
            Thread.Sleep(20);
            WebCastRules.Instance.ReserveLiveLesson(me, first.LessonId);
            Reservation again = new GarmeZaDataContext().Reservations.Single(r => r.UserId == me);
            Assert.IsTrue(again.ReservationDateTime > reservation.ReservationDateTime);
            // Another lesson on the same day joins the day's track, newest first.
            WebCastRules.Instance.ReserveLiveLesson(me, second.LessonId);
            Assert.AreEqual("预约了课程 <a href='/WebCast/Default.aspx'>第二课</a>，<a href='/WebCast/Default.aspx'>第一课</a> 的直播", WebUtility.HtmlDecode(FeedText(me)));

            // A download reservation is a separate row and a separate feed entry, so me now has
            // two reservations for first.
            WebCastRules.Instance.ReserveDownloadLesson(me, first.LessonId);
            Assert.AreEqual("预约了课程 <a href='/WebCast/Default.aspx'>第一课</a> 的下载", WebUtility.HtmlDecode(FeedText(me)));
            Assert.AreEqual(2, new GarmeZaDataContext().Reservations.Count(r => r.UserId == me && r.LessonId == first.LessonId));
            // The signed-in member's latest reservation gives the type, whoever else reserved.
            Assert.AreEqual(2, WebCastRules.Instance.GetReservationTypeByLessonId(first.LessonId));
            string other = TestSetup.NewMember("课程乙");
            // other is now signed in and has no reservation for first, so the type is 0 even
            // though me has two.
            Assert.AreEqual(0, WebCastRules.Instance.GetReservationTypeByLessonId(first.LessonId));
            WebCastRules.Instance.ReserveLiveLesson(other, first.LessonId);
            Host.SignIn(me);
            // Deleting me's live reservation leaves the download one, so the type stays 2; other's
            // live reservation plays no part.
            WebCastRules.Instance.DeleteReservationById(reservation.ReservationId);
            Assert.AreEqual(2, WebCastRules.Instance.GetReservationTypeByLessonId(first.LessonId));

            // first ends at 2 views after two plays and one download. There is one Visited row per
            // type, 1 for play and 2 for download, however often each is repeated.
            WebCastRules.Instance.VisitPlayLesson(me, first.LessonId);
            WebCastRules.Instance.VisitPlayLesson(me, first.LessonId);
            WebCastRules.Instance.VisitPlayLesson(me, second.LessonId);
            WebCastRules.Instance.VisitDownloadLesson(me, first.LessonId);
            db = new GarmeZaDataContext();
            Assert.AreEqual(2, db.Lessons.Single(l => l.LessonId == first.LessonId).ViewCount);
            Assert.AreEqual(6, db.Lessons.Single(l => l.LessonId == second.LessonId).ViewCount);
            CollectionAssert.AreEqual(new[] { 1, 2 }, db.Visiteds.Where(v => v.UserId == me && v.LessonId == first.LessonId).Select(v => v.Type).OrderBy(t => t).ToArray());
        }

        [TestMethod]
        public void TestLessonListsOfMember()
        {
            string me = TestSetup.NewMember("课程乙");
            // coming has not aired; noDownload aired without a download URL; aired1 and aired2
            // aired with one; deleted is hidden only after me has reserved and visited it.
            Lesson coming = NewLesson("将播", DateTime.Now.AddDays(2), 1, "讲师", "http://live", null, false);
            Lesson noDownload = NewLesson("无下载", DateTime.Now.AddDays(-3), 1, "讲师", "http://live", null, false);
            Lesson aired1 = NewLesson("已播一", DateTime.Now.AddDays(-2), 1, "讲师", "http://live", "http://dl", false);
            Lesson aired2 = NewLesson("已播二", DateTime.Now.AddDays(-1), 1, "讲师", "http://live", "http://dl", false);
            Lesson deleted = NewLesson("已删除", DateTime.Now.AddDays(-1), 1, "讲师", "http://live", null, false);
            foreach (Lesson lesson in new[] { coming, noDownload, aired1, aired2, deleted })
            {
                WebCastRules.Instance.ReserveDownloadLesson(me, lesson.LessonId);
                WebCastRules.Instance.VisitPlayLesson(me, lesson.LessonId);
            }
            SetDeleted(deleted.LessonId);
            WebCastRules rules = WebCastRules.Instance;

            // Not aired yet, or no download yet: each reservation once, soonest first.
            Assert.AreEqual(2, rules.GetReservingLessonsByUserIdCount(me));
            // Earliest air time first: noDownload (3 days ago) before coming (in 2 days); deleted
            // would qualify too, lacking a download, but is left out.
            CollectionAssert.AreEqual(new[] { "无下载", "将播" }, Names(rules.GetReservingLessonsByUserId(me, 0, 10), r => r.Lesson));
            // Offset 1, count 1 gives the second row, 将播.
            CollectionAssert.AreEqual(new[] { "将播" }, Names(rules.GetReservingLessonsByUserId(me, 1, 1), r => r.Lesson));

            // aired1 and aired2 are the reservations whose lesson has aired and has a download
            // URL, listed latest air time first.
            Assert.AreEqual(2, rules.GetReservedLessonsByUserIdCount(me));
            CollectionAssert.AreEqual(new[] { "已播二", "已播一" }, Names(rules.GetReservedLessonsByUserId(me, 0, 10), r => r.Lesson));
            CollectionAssert.AreEqual(new[] { "已播二" }, Names(rules.GetReservedLessonsByUserId(me, 1, 1), r => r.Lesson));

            // Visited after the lesson aired.
            Assert.AreEqual(3, rules.GetVisitedLessonsByUserIdCount(me));
            // Only lessons that have aired count: coming is left out, noDownload counts without a
            // download, and deleted is dropped; latest air time first.
            CollectionAssert.AreEqual(new[] { "已播二", "已播一", "无下载" }, Names(rules.GetVisitedLessonsByUserId(me, 0, 10), v => v.Lesson));
            CollectionAssert.AreEqual(new[] { "已播一" }, Names(rules.GetVisitedLessonsByUserId(me, 1, 1), v => v.Lesson));
        }

        /// <summary>
        /// The lessons of one search, newest first, after checking that the count agrees with them.
        /// </summary>
        private static string[] Search(string tag, params string[] keysAndValues)
        {
            NameValueCollection nvc = new NameValueCollection();
            nvc.Add("LessonName", tag);
            // keysAndValues must hold key, value pairs, each added after the name filter.
            for (int i = 0; i < keysAndValues.Length; i += 2)
            {
                nvc.Add(keysAndValues[i], keysAndValues[i + 1]);
            }
            List<Lesson> lessons = WebCastRules.Instance.GetPagedLessonsByNvc(0, 100, nvc);
            Assert.AreEqual(lessons.Count, WebCastRules.Instance.GetAllLessonsCount(nvc));
            // Strips the tag so results compare as the bare letters A, B, C.
            return lessons.Select(l => l.LessonName.Substring(tag.Length)).ToArray();
        }

        [TestMethod]
        public void TestLessonSearchAndLookups()
        {
            // This 8-character tag goes into every lesson name, trainer and attribute description,
            // so the searches see only this test's lessons.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int series1 = Interlocked.Add(ref s_AttValId, 10), series2 = Interlocked.Add(ref s_AttValId, 10);
            string trainerX = "讲师X" + tag, trainerY = "讲师Y" + tag, trainerZ = "讲师Z" + tag;
            // A: 2090-03-01, series1, trainer X, live only. B: 02-01, series1, Y, download only.
            // C: 01-01, series2, X, both. D: 02-15, series1, Z, both but deleted.
            Lesson a = NewLesson(tag + "A", new DateTime(2090, 3, 1), series1, trainerX, "http://a", null, false);
            NewLesson(tag + "B", new DateTime(2090, 2, 1), series1, trainerY, null, "http://b", false);
            NewLesson(tag + "C", new DateTime(2090, 1, 1), series2, trainerX, "http://c", "http://c", false);
            Lesson d = NewLesson(tag + "D", new DateTime(2090, 2, 15), series1, trainerZ, "http://d", "http://d", true);
            GarmeZaDataContext db = new GarmeZaDataContext();
            // Only series1 gets a series row and a product row (at series1 + 1); series2 has none,
            // which the empty-string lookup below relies on.
            db.Attributes.InsertOnSubmit(new LorveRel.Application.WebCast.Attribute { attCatId = "60301", attCatDescription = "Series", attValId = series1, attValDescription = "系列" + tag });
            db.Attributes.InsertOnSubmit(new LorveRel.Application.WebCast.Attribute { attCatId = "60302", attCatDescription = "Products", attValId = series1 + 1, attValDescription = "产品" + tag });
            db.SubmitChanges();

            // The name filter alone: D is deleted, so A, B and C remain, newest first.
            CollectionAssert.AreEqual(new[] { "A", "B", "C" }, Search(tag));
            // Series keeps A and B; "All" and "全部" mean no filter; Visit keeps lessons with a live
            // URL (A, C) and Download those with a download URL (B, C); StartDate 2090-01-15 drops
            // C and EndDate 2090-02-20 drops A.
            CollectionAssert.AreEqual(new[] { "A", "B" }, Search(tag, "SeriesId", series1.ToString()));
            CollectionAssert.AreEqual(new[] { "A", "B", "C" }, Search(tag, "SeriesId", "All"));
            CollectionAssert.AreEqual(new[] { "A", "C" }, Search(tag, "Trainer", trainerX));
            CollectionAssert.AreEqual(new[] { "A", "B", "C" }, Search(tag, "Trainer", "全部"));
            CollectionAssert.AreEqual(new[] { "A", "C" }, Search(tag, "VisitStyle", "Visit"));
            CollectionAssert.AreEqual(new[] { "B", "C" }, Search(tag, "VisitStyle", "Download"));
            CollectionAssert.AreEqual(new[] { "A", "B", "C" }, Search(tag, "VisitStyle", "All"));
            CollectionAssert.AreEqual(new[] { "A", "B" }, Search(tag, "StartDate", "2090-01-15"));
            CollectionAssert.AreEqual(new[] { "B", "C" }, Search(tag, "EndDate", "2090-02-20"));
            NameValueCollection byName = new NameValueCollection { { "LessonName", tag } };
            // Offset 1, count 1 of the A, B, C list is B.
            Assert.AreEqual(tag + "B", WebCastRules.Instance.GetPagedLessonsByNvc(1, 1, byName).Single().LessonName);

            WebCastRules rules = WebCastRules.Instance;
            Assert.AreEqual(tag + "A", rules.GetLessonByLessonId(a.LessonId).LessonName);
            // Lookups of the deleted D find nothing: the lesson calls give null, the product name
            // "" and the series name null.
            Assert.IsNull(rules.GetLessonByLessonId(d.LessonId));
            Assert.AreEqual(tag + "A", rules.GetLessonObjectByLessonId(a.LessonId).LessonName);
            Assert.IsNull(rules.GetLessonObjectByLessonId(d.LessonId));
            Assert.AreEqual("产品" + tag, rules.GetLessonProductByLessonId(a.LessonId));
            Assert.AreEqual("", rules.GetLessonProductByLessonId(d.LessonId));
            Assert.AreEqual("系列" + tag, rules.GetLessonSeriesByLessonId(a.LessonId));
            Assert.IsNull(rules.GetLessonSeriesByLessonId(d.LessonId));
            Assert.AreEqual("系列" + tag, rules.GetLessonSeriesNameByAttValId(series1, "60301"));
            // series2 has no attribute row, so its name is "".
            Assert.AreEqual("", rules.GetLessonSeriesNameByAttValId(series2, "60301"));
            // A's series list includes A itself, then B, and leaves out deleted D; for D it is
            // empty.
            CollectionAssert.AreEqual(new[] { tag + "A", tag + "B" }, rules.GetOtherLessonsInSeriesByLessonId(a.LessonId).Select(l => l.LessonName).ToArray());
            Assert.AreEqual(0, rules.GetOtherLessonsInSeriesByLessonId(d.LessonId).Count);
            List<string> trainers = rules.GetAllTrainers();
            // "全部" heads the trainer list as the no-filter choice. Trainer X appears once per
            // lesson (A and C), and Z is absent because its only lesson is deleted.
            Assert.AreEqual("全部", trainers[0]);
            Assert.AreEqual(2, trainers.Count(t => t == trainerX));
            CollectionAssert.DoesNotContain(trainers, trainerZ);
            // Maps each series description to its id as text.
            Assert.AreEqual(series1.ToString(), rules.GetAllSeries()["系列" + tag]);

            // A lesson played for a friend, as the friend's feed shows it.
            // The friend's name is written as text, not as markup.
            string friend = TestSetup.NewMember("课程丙 <C#>");
            // me is signed in last, and the entry lands in me's feed, linking the friend's home
            // page and the lesson.
            string me = TestSetup.NewMember("课程丁");
            rules.AddLessonToFriendTrack(friend, a.LessonId, 2);
            string text = FeedText(me);
            Assert.AreEqual("给好友 <a href='/Home/Default.aspx?uid=" + friend + "'>课程丙 <C#></a> 点播了课程 <a href='/WebCast/Default.aspx?lessonid=" + a.LessonId + "'>" + tag + "A</a>", WebUtility.HtmlDecode(text));
            StringAssert.Contains(text, "&lt;C#&gt;");
        }

        [TestMethod]
        public void TestLatestLesson()
        {
            // The only lessons after 2100: the newest undeleted one with a live URL is the latest.
            Lesson latest = NewLesson("最新", new DateTime(2101, 1, 1), 1, "讲师", "http://live", null, false);
            // noLive is newer but has no live URL, and deleted is newest but deleted, so latest is
            // chosen.
            Lesson noLive = NewLesson("无直播", new DateTime(2102, 1, 1), 1, "讲师", null, "http://dl", false);
            Lesson deleted = NewLesson("已删除", new DateTime(2103, 1, 1), 1, "讲师", "http://live", null, true);
            WebCastRules rules = WebCastRules.Instance;
            Assert.AreEqual(latest.LessonId, rules.GetLastestLesson().LessonId);
            // Positions count from 1, newest first among undeleted lessons: noLive (2102) is 1 and
            // latest (2101) is 2; a deleted lesson gives 0.
            Assert.AreEqual(1, rules.GetLessonIndexByLessonId(noLive.LessonId));
            Assert.AreEqual(2, rules.GetLessonIndexByLessonId(latest.LessonId));
            Assert.AreEqual(0, rules.GetLessonIndexByLessonId(deleted.LessonId));
        }
    }
}

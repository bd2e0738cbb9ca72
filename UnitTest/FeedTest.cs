/*
 * Writes a new member's tracks through ApiHelper's add, append and update calls, then checks the
 * feed TrackRules builds from them, newest first. It also checks that LorveRelAppPool hands back
 * one cached instance per class, and that two threads asking for an uncached class at once raise
 * no exception. Cleanup signs TestSetup.NewMemberId back in.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Threading;
using LorveRel.Api;
using LorveRel.BusinessRules;
using LorveRel.Data;
using LorveRel.Example;
using LorveRel.SystemApps;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// The feed: tracks written through ApiHelper, with the member's points, and read back through
    /// TrackRules with the text of the application that wrote them.
    /// </summary>
    [TestClass]
    public class FeedTest
    {
        [TestCleanup]
        public void Cleanup()
        {
            Host.SignIn(TestSetup.NewMemberId);
        }

        /// <summary>
        /// Feed rows are objects read by property name, so the result is cast to IEnumerable and
        /// copied to an array.
        /// </summary>
        private static object[] Feed(string userId, int count)
        {
            return ((IEnumerable)TrackRules.Instance.GetTrackByUserId(userId, count)).Cast<object>().ToArray();
        }

        [TestMethod]
        public void TestTracksAndFeed()
        {
            string a = MemberTest.NewMember("动态");
            ApiHelper.Instance.AddTrack(a, typeof(FriendApplication), 2, new string[0]);
            // The pauses keep track times apart so the feed order below is fixed.
            Thread.Sleep(10);
            // Appending to today's track of the same application and type puts the new entry in
            // front, so the stored content lists 2 before 1.
            ApiHelper.Instance.AppendTodayTrack(a, typeof(ClubApplication), 0, new[] { "1", "部落一" });
            ApiHelper.Instance.AppendTodayTrack(a, typeof(ClubApplication), 0, new[] { "2", "部落二" });
            Thread.Sleep(10);
            ApiHelper.Instance.AppendTodayTrack(a, typeof(ActivityApplication), 0, new[] { "5", "活动五" });
            ApiHelper.Instance.AppendTodayTrack(a, typeof(ActivityApplication), 0, new[] { "6", "活动六" });
            Thread.Sleep(10);
            ApiHelper.Instance.AppendTodayTrack(a, typeof(FriendApplication), 0, new[] { "f1", "好友一" });
            ApiHelper.Instance.AppendTodayTrack(a, typeof(FriendApplication), 0, new[] { "f2", "好友二" });
            Thread.Sleep(10);
            // Updating today's track replaces it rather than appending, so only the second call's
            // activity appears in the feed.
            ApiHelper.Instance.UpdateTodayTrack(a, typeof(ActivityApplication), 1, new[] { "3", "活动三" });
            ApiHelper.Instance.UpdateTodayTrack(a, typeof(ActivityApplication), 1, new[] { "4", "活动四" });
            Thread.Sleep(10);
            ApiHelper.Instance.AddTrack(a, typeof(LorveRel.Application.Vote.BusinessRules), 0, new[] { "/vote/1", "投票" });

            User user = UserRules.Instance.GetUserByUserId(a);
            Assert.AreEqual(5, user.GrandTotalMark);
            Assert.AreEqual(5, user.TodayMark);
            // The club track is looked up by ApplicationId 2, which the test expects to be the
            // club application.
            Assert.AreEqual("2#####部落二#####1#####部落一", LorveRelDataContext.Instance.Tracks.Single(t => t.UserApplication.UserId == a && t.UserApplication.ApplicationId == 2).TrackContent);

            // Six rows come back, newest first. The type-1 activity track is separate from the
            // type-0 one.
            object[] feed = Feed(a, 10);
            // The text is HTML-encoded, so it is decoded before the comparison.
            CollectionAssert.AreEqual(new[]
            {
                "发起了投票 <a href='/vote/1'>投票</a>",
                "报名参加了活动 <a href='/activity/detail.aspx?activityId=4'>活动四</a>",
                "和 <a href='/Home/Default.aspx?uid=f2'>好友二</a>，<a href='/Home/Default.aspx?uid=f1'>好友一</a> 成为了好友",
                "发起了活动 <a href='/activity/detail.aspx?activityId=6'>活动六</a>，<a href='/activity/detail.aspx?activityId=5'>活动五</a>",
                "加入了部落 <a href='/club/default.aspx?clubId=2'>部落二</a>，<a href='/club/default.aspx?clubId=1'>部落一</a>",
                "修改了基本资料"
            }, feed.Select(e => WebUtility.HtmlDecode((string)TestSetup.Value(e, "text"))).ToArray());
            // The oldest row still carries the author's full name, the given name followed by the
            // id, and the user id.
            Assert.AreEqual("动态" + a, TestSetup.Value(feed[5], "fullname"));
            Assert.AreEqual(a, TestSetup.Value(feed[5], "userId"));
            // The count argument limits the feed to two rows.
            Assert.AreEqual(2, Feed(a, 2).Length);
        }

        [TestMethod]
        public void TestTrackTextFromPool()
        {
            LorveRelApplication vote = LorveRelAppPool.Instance.GetApplication("LorveRel.Application.Vote", "LorveRel.Application.Vote.BusinessRules");
            Assert.IsInstanceOfType(vote, typeof(LorveRel.Application.Vote.BusinessRules));
            // A second request returns the same instance, so the pool keeps one object per class.
            Assert.AreSame(vote, LorveRelAppPool.Instance.GetApplication("LorveRel.Application.Vote", "LorveRel.Application.Vote.BusinessRules"));

            string a = MemberTest.NewMember("无应用");
            // Tracks written under this application row show with empty text in the feed.
            Application noApp = new Application { AssemblyName = "LorveRel.Api", ClassName = "LorveRel.Api.UserBasicData", IsDefault = false };
            UserApplication userApp = new UserApplication { Application = noApp, User = UserRules.Instance.GetUserByUserId(a) };
            LorveRelDataContext.Instance.UserApplications.InsertOnSubmit(userApp);
            ApiHelper.Instance.AddTrack(userApp, 0, new[] { "x" });
            Assert.AreEqual("", TestSetup.Value(Feed(a, 10).Single(), "text"));

            // Two requests that first ask for a class at the same moment share one pool entry.
            foreach (string className in new[] { "System.Collections.ArrayList", "System.Collections.Hashtable", "System.Collections.Queue", "System.Collections.Stack", "System.Collections.SortedList", "System.Text.StringBuilder", "System.IO.MemoryStream", "System.Random" })
            {
                Exception error = null;
                // Each class is new to the pool, and the barrier releases both threads together,
                // so both ask for it first.
                Barrier start = new Barrier(2);
                Thread[] requests = Enumerable.Range(0, 2).Select(i => new Thread(() =>
                {
                    start.SignalAndWait();
                    // An exception from either thread is kept in error and fails the assert once
                    // both threads have joined.
                    try { LorveRelAppPool.Instance.GetApplication("mscorlib", className); }
                    catch (Exception e) { error = e; }
                })).ToArray();
                Array.ForEach(requests, t => t.Start());
                Array.ForEach(requests, t => t.Join());
                Assert.IsNull(error);
            }
        }
    }
}

/*
 * Tests ActivityRules against LorveRelDataContext: each test builds its own club, members and
 * activities, then checks state, sign-up, lists and posts through the rules and, where needed, the
 * data context directly. Activities are placed in time by day offsets from now, so the state a
 * test expects follows from those offsets rather than from fixed dates. Members made by
 * TestSetup.NewMember are used as the acting user, and Cleanup signs the default test member back
 * in so the next test does not inherit whoever a test left signed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveRel.BusinessRules;
using LorveRel.Data;
using LorveRel.Example;
using LorveRel.SystemApps;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// 活动：创建、状态、报名、列表、留言
    /// </summary>
    [TestClass]
    public class ActivityTest
    {
        [TestCleanup]
        public void Cleanup()
        {
            // Without this, the member signed in last here, such as the organizer in
            // TestActivityLists, would be the current user for the next test.
            Host.SignIn(TestSetup.NewMemberId);
        }

        private static int NewClub()
        {
            return ClubRules.Instance.AddClub(1, "活动部落", "说明", "logo.png", false, false, 1);
        }

        /// <summary>
        /// A new activity of the signed-in member, begin and end given in days from now, sign-up
        /// deadline one day before the begin.
        /// </summary>
        private static int NewActivity(int clubId, int beginDays, int endDays, int signUpLimit, bool isNeedPermission)
        {
            DateTime now = DateTime.Now;
            // The sign-up deadline is beginDays - 1, so NewActivity(c, 10, 11, ...) closes sign-up
            // in 9 days, while NewActivity(c, 1, 2, ...) or (c, 0, 1, ...) has a deadline at or
            // before now.
            return ActivityRules.Instance.InsertActivity("技术沙龙", now.AddDays(beginDays), now.AddDays(endDays), "说明", 1, "主题", "所有人",
                now.AddDays(beginDays - 1), "北京", "免费", signUpLimit, "010", "a@mail.example", "m@mail.example", 123, clubId, 1,
                ActivityRules.activityStateSignUp, isNeedPermission, true, 2);
        }

        private static bool HasTrack(string userId, int type)
        {
            // The track types these tests expect are 0 once an activity is made with its promoter,
            // 1 on joining and 2 on quitting, each counted only for the ActivityApplication.
            return LorveRelDataContext.Instance.Tracks.Any(t => t.UserApplication.UserId == userId && t.TrackType == type
                && t.UserApplication.Application.ClassName == typeof(ActivityApplication).FullName);
        }

        private static List<object> Rows(object query)
        {
            // The list methods are held as object here; casting to IEnumerable<object> lets the
            // tests count and index the rows, whose fields are then read by name through
            // TestSetup.Value.
            return ((IEnumerable<object>)query).ToList();
        }

        [TestMethod]
        public void TestInsertActivity()
        {
            string organizer = TestSetup.NewMember("赵organizer");
            int activityId = NewActivity(NewClub(), 10, 11, 30, false);
            ActivityRules.Instance.InsertActivityPromoter(activityId, organizer);

            Assert.IsTrue(activityId > 0);
            Assert.IsTrue(HasTrack(organizer, 0));
            Assert.IsTrue(ActivityRules.Instance.IsActivityExisted(activityId));
            Assert.IsFalse(ActivityRules.Instance.IsActivityExisted(-1));
            Assert.AreEqual("赵organizer", ActivityRules.Instance.GetActivityOrganizer(activityId));
            Assert.AreEqual(organizer, ActivityRules.Instance.GetActivityOrganizerId(activityId));
            // The count before the slash is the people the activity holds; the promoter added
            // above makes it 1 against the limit of 30.
            Assert.AreEqual("1/30", ActivityRules.Instance.GetActivityPeopleLimit(activityId, 30));

            Activity a = ActivityRules.Instance.GetActivityInfo(activityId);
            // The argument after the ClubId and 1 is the state (0 here), followed by the
            // need-permission flag, which is set to true, so the later IsActivityNeedPermit check
            // sees this update.
            ActivityRules.Instance.UpdateActivity(activityId, "新名字", a.BeginDateTime, a.EndDateTime, "新说明", 1, "主题", "所有人", a.JoinDeadLine,
                "上海", "免费", 30, "010", "a@mail.example", "m@mail.example", 123, a.ClubId, 1, 0, true, true, 2);
            Assert.AreEqual("新说明", ActivityRules.Instance.GetActivityDescription(activityId));
            // An unknown id gives an empty description instead of failing.
            Assert.AreEqual("", ActivityRules.Instance.GetActivityDescription(-1));
            Assert.IsTrue(ActivityRules.Instance.IsActivityNeedPermit(activityId));
        }

        [TestMethod]
        public void TestActivityState()
        {
            TestSetup.NewMember("钱organizer");
            int clubId = NewClub();
            int signUp = NewActivity(clubId, 10, 11, 30, false);
            // A limit of 0 is exceeded by the single sign-up below, giving the exceeded state.
            int exceeded = NewActivity(clubId, 10, 11, 0, false);
            // Begins in one day, so the deadline is now and sign-up is already over when the state
            // is read.
            int signUpFinished = NewActivity(clubId, 1, 2, 30, false);
            int proceeding = NewActivity(clubId, -1, 1, 30, false);
            // Both begin and end are in the past, which puts the activity in the feedback state
            // rather than finished.
            int feedback = NewActivity(clubId, -2, -1, 30, false);
            ActivityRules.Instance.SignUpActivity(TestSetup.NewMember("孙"), exceeded, 0, 1);

            Assert.AreEqual(ActivityRules.activityStateSignUp, ActivityRules.Instance.GetActivityState(signUp));
            Assert.AreEqual(ActivityRules.activityStateSignUpNumExceeded, ActivityRules.Instance.GetActivityState(exceeded));
            Assert.AreEqual(ActivityRules.activityStateSignUpFinished, ActivityRules.Instance.GetActivityState(signUpFinished));
            Assert.AreEqual(ActivityRules.activityStateProceeding, ActivityRules.Instance.GetActivityState(proceeding));
            Assert.AreEqual(ActivityRules.activityStateCollectFeedback, ActivityRules.Instance.GetActivityState(feedback));
            Assert.AreEqual(-1, ActivityRules.Instance.GetActivityState(-1));

            ActivityRules.Instance.UpdateActivityState(feedback, ActivityRules.activityStateActivityFinished);
            ActivityRules.Instance.UpdateActivityState(feedback, 6);
            ActivityRules.Instance.UpdateActivityState(feedback, -1);
            // After the calls with 6 and -1 the state is still the finished state set first.
            Assert.AreEqual(ActivityRules.activityStateActivityFinished, ActivityRules.Instance.GetActivityState(feedback));

            string[] descriptions = { "报名中", "进行中", "已结束报名", "报名人数已满", "填写反馈", "已结束", "" };
            // State 6 is past the described states and gets an empty description.
            for (int state = 0; state <= 6; state++)
            {
                Assert.AreEqual(descriptions[state], ActivityRules.Instance.GetStateDescription(state));
            }
        }

        [TestMethod]
        public void TestSignUpActivity()
        {
            TestSetup.NewMember("李organizer");
            int clubId = NewClub();
            int open = NewActivity(clubId, 10, 11, 1, false);
            int permit = NewActivity(clubId, 10, 11, 30, true);
            string member = TestSetup.NewMember("周");
            string candidate = TestSetup.NewMember("吴");

            ActivityRules.Instance.SignUpActivity(member, open, 1, 2);
            // Signing up twice keeps the first row: the test expects 1 joined user and a female
            // count of 1, not 5.
            ActivityRules.Instance.SignUpActivity(member, open, 5, 5);
            Assert.IsTrue(ActivityRules.Instance.IsUserJoinedActivity(open, member));
            Assert.IsTrue(HasTrack(member, 1));
            Assert.AreEqual(1, ActivityRules.Instance.GetJoinedUserNum(open));
            Assert.AreEqual(1, LorveRelDataContext.Instance.ActivitiesMembers.Single(am => am.ActivityId == open && am.UserId == member).SingleUserSignUpFemaleNum);
            Assert.IsFalse(ActivityRules.Instance.IsActivitySignUpNumExceeded(open));
            ActivityRules.Instance.SignUpActivity(TestSetup.NewMember("郑"), open, 0, 1);
            Assert.IsTrue(ActivityRules.Instance.IsActivitySignUpNumExceeded(open));
            Assert.IsFalse(ActivityRules.Instance.IsActivitySignUpFinished(open));
            // A begin offset of 0 puts the deadline a day in the past.
            Assert.IsTrue(ActivityRules.Instance.IsActivitySignUpFinished(NewActivity(clubId, 0, 1, 30, false)));

            ActivityRules.Instance.QuitActivity(member, open);
            Assert.IsTrue(HasTrack(member, 2));
            Assert.IsFalse(ActivityRules.Instance.IsSignedActivity(member, open));

            // On an activity that needs permission, signing up only records the member: they are
            // signed but not joined, get no join track and are not counted in "0/30".
            ActivityRules.Instance.SignUpActivity(candidate, permit, 0, 1);
            Assert.IsTrue(ActivityRules.Instance.IsSignedActivity(candidate, permit));
            Assert.IsFalse(ActivityRules.Instance.IsUserJoinedActivity(permit, candidate));
            Assert.IsFalse(HasTrack(candidate, 1));
            Assert.AreEqual("0/30", ActivityRules.Instance.GetActivityPeopleLimit(permit, 30));
            // Setting the member's state to "joined" is what admits them and writes the join
            // track.
            ActivityRules.Instance.UpdateUserActivityState(permit, candidate, "joined");
            Assert.IsTrue(ActivityRules.Instance.IsUserJoinedActivity(permit, candidate));
            Assert.IsTrue(HasTrack(candidate, 1));
        }

        [TestMethod]
        public void TestActivityLists()
        {
            string organizer = TestSetup.NewMember("冯organizer");
            int clubId = NewClub();
            // Making the organizer a club member is what lets GetCurrentUserClubPagingActivity,
            // run later as the organizer, list this club's activities.
            ClubRules.Instance.AddClubMember(clubId, organizer, DateTime.Now, 3);
            int past = NewActivity(clubId, -3, -2, 30, false);
            int future = NewActivity(clubId, 5, 6, 30, false);
            string member = TestSetup.NewMember("陈");
            string friend = TestSetup.NewMember("褚");
            FriendRules.Instance.AddFriend(member, friend, "你好");
            // The accepted friendship is what makes member's two activities show up in
            // GetFriendsActivities(friend).
            FriendRules.Instance.AcceptFriend(member, friend);
            ActivityRules.Instance.SignUpActivity(member, past, 0, 1);
            ActivityRules.Instance.SignUpActivity(member, future, 0, 1);
            ActivityRules.Instance.InsertActivityPromoter(future, organizer);
            ActivityRules.Instance.SendMessage(member, "话题", future);

            List<object> all = Rows(ActivityRules.Instance.GetUserActivites(member));
            Assert.AreEqual(2, all.Count);
            // The future activity comes first; its "2/30" counts member and the promoter, and
            // postsCount is the one SendMessage topic, as a string.
            Assert.AreEqual(future, TestSetup.Value(all[0], "activityId"));
            Assert.AreEqual("2/30", TestSetup.Value(all[0], "signUpLimit"));
            Assert.AreEqual("报名中", TestSetup.Value(all[0], "activityState"));
            Assert.AreEqual("1", TestSetup.Value(all[0], "postsCount"));
            Assert.AreEqual("冯organizer", TestSetup.Value(all[0], "founder"));
            Assert.AreEqual("活动部落", TestSetup.Value(all[0], "currentClub"));
            Assert.AreEqual("/club/default.aspx?clubId=" + clubId, TestSetup.Value(all[0], "clubUrl"));
            Assert.AreEqual(past, TestSetup.Value(Rows(ActivityRules.Instance.GetUserOldActivites(member)).Single(), "activityId"));
            Assert.AreEqual(future, TestSetup.Value(Rows(ActivityRules.Instance.GetUserRecentActivities(member)).Single(), "activityId"));
            List<object> friends = Rows(ActivityRules.Instance.GetFriendsActivities(friend));
            Assert.AreEqual(2, friends.Count);
            Assert.AreEqual("陈", TestSetup.Value(friends[0], "friendName"));

            Assert.AreEqual(2, Rows(ActivityRules.Instance.GetClubActivity(clubId)).Count);
            // A club with no activities gives null here, not an empty list.
            Assert.IsNull(ActivityRules.Instance.GetClubActivity(NewClub()));
            Assert.AreEqual(2, ActivityRules.Instance.GetClubPagingActivityCount(clubId));
            Assert.AreEqual(future, TestSetup.Value(Rows(ActivityRules.Instance.GetClubPagingActivity(clubId, 1, 5)).Single(), "activityId"));
            Assert.IsNull(ActivityRules.Instance.GetClubPagingActivity(NewClub(), 0, 5));

            Host.SignIn(organizer);
            // Page 0 returns the past activity before the future one, and page 1 is empty, since
            // both fit on the first page.
            CollectionAssert.AreEqual(new[] { past, future }, ActivityRules.Instance.GetCurrentUserClubPagingActivity(0).Select(a => a.ActivityId).ToArray());
            Assert.AreEqual(0, ActivityRules.Instance.GetCurrentUserClubPagingActivity(1).Count());
        }

        [TestMethod]
        public void TestActivityPosts()
        {
            string member = TestSetup.NewMember("卫");
            int activityId = NewActivity(NewClub(), 5, 6, 30, false);
            ActivityRules.Instance.SendMessage(member, "旧话题", activityId);
            ActivityRules.Instance.SendMessage(member, "新话题", activityId);
            Post topic = ActivityRules.Instance.GetActivityTopicMessageFor10(activityId).First();
            ActivityRules.Instance.ReplyMessage(member, "回复", activityId, topic.PostId);

            // A topic is its own parent, which is how topics differ from replies.
            Assert.AreEqual(topic.PostId, topic.ParentId);
            // Only the two topics count; the reply is not included.
            Assert.AreEqual(2, ActivityRules.Instance.GetActivityTopicMessageCount(activityId));
            Assert.AreEqual(2, ActivityRules.Instance.GetActivityTopicMessageFor10(activityId).Count());
            Post other = ActivityRules.Instance.GetActivityTopicMessage(activityId, 1, 1).Single();
            Assert.AreNotEqual(topic.PostId, other.PostId);
            Assert.AreEqual("回复", ActivityRules.Instance.GetActivityReplyMessageByParentId(activityId, topic.PostId).Single().Content);

            ActivityRules.Instance.DeleteActivityTopicMessageAndReplys(activityId, topic.PostId);
            Assert.AreEqual(other.PostId, ActivityRules.Instance.GetActivityTopicMessageFor10(activityId).Single().PostId);
            // Since a topic's ParentId is its own id, a count of 0 shows the topic row and its
            // reply are both gone.
            Assert.AreEqual(0, LorveRelDataContext.Instance.Posts.Count(p => p.ParentId == topic.PostId));
        }
    }
}

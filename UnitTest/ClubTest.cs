/*
 * Runs ClubRules against the shared LorveRel data context. Each test makes its own members through
 * TestSetup.NewMember and its own clubs, so counts and lists see only its own rows. Where a rule
 * reads the current user, the test signs members in with Host.SignIn, and Cleanup signs
 * TestSetup.NewMemberId back in after every test. ClubTrack reads feed tracks straight from the
 * Tracks table, and some stored values are read through a new LorveRelDataContext. Short sleeps
 * between writes keep creation times apart, because the newest-first orders checked here depend on
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using LorveRel.BusinessRules;
using LorveRel.Data;
using LorveRel.Example;
using LorveRel.SystemApps;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// 俱乐部：创建与修改、成员、帖子、访问者、列表与搜索
    /// </summary>
    [TestClass]
    public class ClubTest
    {
        /// <summary>
        /// Every use goes to the one ClubRules.Instance, so all tests share whatever state it
        /// holds.
        /// </summary>
        private static ClubRules Rules
        {
            get
            {
                return ClubRules.Instance;
            }
        }

        [TestCleanup]
        public void Cleanup()
        {
            // Tests change the signed-in member with Host.SignIn. Putting TestSetup.NewMemberId
            // back stops one test's choice from reaching the next.
            Host.SignIn(TestSetup.NewMemberId);
        }

        /// <summary>
        /// Creates a club of the given type and makes headId its level-1 member. The first AddClub
        /// argument is 1 for every club made here.
        /// </summary>
        private static int NewClub(string headId, string name, int type)
        {
            // The pause keeps consecutive clubs' creation times apart, so the newest-first club
            // lists have a fixed order.
            Thread.Sleep(5);
            int clubId = Rules.AddClub(1, name, "简介", "logo.png", true, true, type);
            Rules.AddClubMember(clubId, headId, DateTime.Now, ClubRules.m_1LevelMemberTypeId);
            return clubId;
        }

        /// <summary>
        /// The content of the member's club feed tracks, newest first; null when there is none.
        /// </summary>
        private static string ClubTrack(string userId)
        {
            // SingleOrDefault throws if a member has two such tracks. The tests expect one type-0
            // club track per member, holding each club as its id and name joined by #####.
            return LorveRelDataContext.Instance.Tracks.Where(t => t.UserApplication.UserId == userId
                && t.UserApplication.Application.ClassName == typeof(ClubApplication).FullName && t.TrackType == 0)
                .Select(t => t.TrackContent).SingleOrDefault();
        }

        [TestMethod]
        public void TestCreateAndUpdateClub()
        {
            string head = TestSetup.NewMember("部长甲");
            Host.SignIn(head);
            // The club is created with its second flag false, so GetClubIsOpenByClubId below
            // reports it as not open. An unknown id such as -1 reports open.
            int clubId = Rules.AddClub(1, "建会" + head, "简介", "a.png", true, false, 3);
            Rules.AddClubMember(clubId, head, DateTime.Now, ClubRules.m_1LevelMemberTypeId);

            Assert.AreEqual("建会" + head, Rules.GetClubByClubId(clubId).ClubName);
            Assert.IsNull(Rules.GetClubByClubId(-1));
            Assert.IsFalse(Rules.GetClubIsOpenByClubId(clubId));
            Assert.IsTrue(Rules.GetClubIsOpenByClubId(-1));
            Assert.AreEqual("~/Upload/Club/a.png", Rules.GetClubLogoUrl(clubId.ToString()));
            Assert.AreEqual("~/Club/Invite.aspx?clubId=" + clubId, Rules.GetClubInvitePageUrl(clubId.ToString()));
            // The head is reported by the name given to TestSetup.NewMember, not by user id.
            Assert.AreEqual("部长甲", Rules.GetClubHeadByClubId(clubId));
            Assert.AreEqual(1, Rules.GetClubMemberAmountByClubId(clubId));
            // Adding the head at level 1 also wrote a feed track: the club id, #####, then the
            // club name.
            Assert.AreEqual(clubId + "#####建会" + head, ClubTrack(head));

            // An empty logo keeps the old one; the other fields are written.
            Rules.UpdateClubInfoByClubId(clubId, 1, "改名" + head, "新简介", "", false, true, 1);
            // A new context reads the stored row rather than an entity
            // LorveRelDataContext.Instance may already hold.
            Club saved = new LorveRelDataContext().Clubs.Single(c => c.ClubId == clubId);
            Assert.AreEqual("改名" + head, saved.ClubName);
            Assert.AreEqual("a.png", saved.LogoFileName);
            Assert.IsTrue(saved.PrivacyType);
            Assert.AreEqual(1, saved.ClubType);
            // A non-empty logo does replace the old one.
            Rules.UpdateClubInfoByClubId(clubId, 1, "改名" + head, "新简介", "b.png", false, true, 1);
            Assert.AreEqual("~/Upload/Club/b.png", Rules.GetClubLogoUrl(clubId.ToString()));

            DataTable types = Rules.GetClubTypes();
            // The types come back in this order of values, not numeric order. Each row holds its
            // value in a values column and its label in a texts column.
            CollectionAssert.AreEqual(new[] { "0", "3", "1", "2" }, types.Rows.Cast<DataRow>().Select(r => (string)r["values"]).ToArray());
            Assert.AreEqual("IT技术俱乐部", types.Rows[1]["texts"]);
        }

        [TestMethod]
        public void TestClubMembership()
        {
            string head = TestSetup.NewMember("主席甲"), officer = TestSetup.NewMember("官员乙"), member = TestSetup.NewMember("成员丙"), waiting = TestSetup.NewMember("待批丁");
            int clubId = Rules.AddClub(1, "成员会" + head, "", "", true, true, 0);
            DateTime day = DateTime.Now;
            // Join times are a minute apart, so the newest-first member lists below have a fixed
            // order. The officer starts as a plain level-3 member.
            Rules.AddClubMember(clubId, head, day, ClubRules.m_1LevelMemberTypeId);
            Rules.AddClubMember(clubId, officer, day.AddMinutes(1), ClubRules.m_3LevelMemberTypeId);
            Rules.AddClubMember(clubId, member, day.AddMinutes(2), ClubRules.m_3LevelMemberTypeId);
            Rules.AddClubMember(clubId, waiting, day.AddMinutes(3), ClubRules.m_4LevelMemberTypeId);

            // Only members of levels 1-3 get a feed track.
            Assert.AreEqual(clubId + "#####成员会" + head, ClubTrack(member));
            Assert.IsNull(ClubTrack(waiting));
            // Only the three approved members are counted. The level-4 applicant counts only as a
            // to-be member.
            Assert.AreEqual(3, Rules.GetMemberAmountByClubId(clubId));
            Assert.AreEqual(1, Rules.GetToBeMemberAmountByClubId(clubId));
            Assert.AreEqual(waiting, Rules.GetToBeMemberListByClubId(clubId, -1).Single().UserId);
            Assert.AreEqual(waiting, Rules.GetToBeMemberListByClubId(clubId, 1, 10).Single().UserId);
            // Member lists put the newest joiner first: count 1 gives only the latest joiner,
            // count 2 gives both level-3 members.
            Assert.AreEqual(member, Rules.GetMemberListByClubId(clubId, 1).Single().UserId);
            CollectionAssert.AreEqual(new[] { member, officer }, Rules.GetMemberListByClubId(clubId, 1, 2).Select(m => m.UserId).ToArray());

            // IsClubMemberByClubId and GetCurrentUserInfo take no user, so they check the
            // signed-in member. A level-4 applicant is not yet a member.
            Host.SignIn(waiting);
            Assert.IsFalse(Rules.IsClubMemberByClubId(clubId));
            Assert.AreEqual(ClubRules.m_4LevelMemberTypeId, Rules.GetCurrentUserInfo(clubId).Single().ClubMemberTypeId);
            // Approval moves the applicant into membership and writes the feed track that level 4
            // didn't get.
            Rules.PermitClubMemberByUserIdAndClubId(new[] { waiting }, clubId);
            Assert.IsTrue(Rules.IsClubMemberByClubId(clubId));
            Assert.AreEqual(clubId + "#####成员会" + head, ClubTrack(waiting));
            Assert.AreEqual(0, Rules.GetToBeMemberAmountByClubId(clubId));

            // Upgrade moves members (3) to officers (2) only.
            Rules.UpgradeClubMemberByUserIdAndClubId(new[] { officer, head }, clubId);
            // The head passed in the same call keeps level 1; only the level-3 officer rises to
            // level 2, and GetRoleByClubIdAndUserId names that level.
            Assert.AreEqual(ClubRules.m_2LevelMemberTypeId, Rules.GetMemberTypeIdByUserIdAndClubId(clubId, officer));
            Assert.AreEqual(ClubRules.m_1LevelMemberTypeId, Rules.GetMemberTypeIdByUserIdAndClubId(clubId, head));
            Assert.AreEqual("官员", Rules.GetRoleByClubIdAndUserId(clubId, officer));
            Assert.AreEqual("待批准成员", Rules.GetNameByMemberTypeId(ClubRules.m_4LevelMemberTypeId));
            // The literal 4 is not the level-4 constant and gets an empty name.
            Assert.AreEqual("", Rules.GetNameByMemberTypeId(4));
            // The raised officer counts as an admin and the plain member doesn't. Only the level-1
            // head counts as head.
            Assert.IsTrue(Rules.GetIsAdminOfClubByUserIdAndClubId(clubId, officer));
            Assert.IsFalse(Rules.GetIsAdminOfClubByUserIdAndClubId(clubId, member));
            Assert.IsTrue(Rules.GetIsHeadOfClubByUserIdAndClubId(clubId, head));
            Assert.IsFalse(Rules.GetIsHeadOfClubByUserIdAndClubId(clubId, officer));
            Assert.IsTrue(Rules.GetIsNormalMemberByUserIdAndClubId(clubId, member));
            Assert.IsFalse(Rules.GetIsNormalMemberByUserIdAndClubId(clubId, officer));
            // A user with no membership row in the club gets -1.
            Assert.AreEqual(-1, Rules.GetMemberTypeIdByUserIdAndClubId(clubId, Guid.NewGuid().ToString("N")));
            // The managers are the head and the officer; their order isn't checked.
            CollectionAssert.AreEquivalent(new[] { head, officer }, Rules.GetManagerByClubId(clubId).Select(m => m.UserId).ToArray());

            // Degrade moves officers (2) back to members (3) only.
            Rules.DegradeClubMemberByUserIdAndClubId(new[] { officer, head }, clubId);
            Assert.AreEqual(ClubRules.m_3LevelMemberTypeId, Rules.GetMemberTypeIdByUserIdAndClubId(clubId, officer));
            Assert.AreEqual(ClubRules.m_1LevelMemberTypeId, Rules.GetMemberTypeIdByUserIdAndClubId(clubId, head));

            // The head can't be kicked out; anyone can quit.
            Rules.KickOutMemberByUserIdAndClubId(new[] { head, member }, clubId);
            // The kick leaves the level-1 head in place and removes the member's row, so its type
            // reads -1.
            Assert.AreEqual(ClubRules.m_1LevelMemberTypeId, Rules.GetMemberTypeIdByUserIdAndClubId(clubId, head));
            Assert.AreEqual(-1, Rules.GetMemberTypeIdByUserIdAndClubId(clubId, member));
            // The quit names the user explicitly, but the check after it uses the signed-in
            // waiting member. Two remain afterwards: the head and the officer.
            Rules.QuitClubByUserIdAndClubId(waiting, clubId);
            Assert.IsFalse(Rules.IsClubMemberByClubId(clubId));
            Assert.AreEqual(2, Rules.GetClubMemberAmountByClubId(clubId));
        }

        [TestMethod]
        public void TestClubPosts()
        {
            string author = TestSetup.NewMember("发帖甲"), replier = TestSetup.NewMember("回帖乙");
            int clubId = NewClub(author, "论坛" + author, 0);
            // A topic's ParentId equals its own PostId, while replies are found by the topic's
            // PostId.
            Post first = Rules.SendMessage(author, "第一帖", "内容", clubId);
            // The pauses keep creation times apart for the time-ordered topic lists.
            Thread.Sleep(5);
            Post second = Rules.SendMessage(author, "第二帖", "内容", clubId);
            Thread.Sleep(5);
            Assert.AreEqual(first.PostId, first.ParentId);
            Rules.ReplyMessage(replier, "回复", clubId, first.PostId);
            Post reply = Rules.GetClubReplyMessageByParentId(clubId, first.PostId).Single();
            Assert.AreEqual(replier, reply.UserId);

            // The topic with the newest reply comes first, the top ones before all.
            CollectionAssert.AreEqual(new[] { first, second }, Rules.GetCurrentUserClubTopics(clubId));
            // TopClubPost toggles: this call tops second, and the second call below clears it
            // again, as IsTop on the same object shows.
            Rules.TopClubPost(second.PostId.ToString());
            CollectionAssert.AreEqual(new[] { second, first }, Rules.GetCurrentUserClubTopics(clubId));
            Assert.AreEqual(2, Rules.GetPagingCurrentUserClubTopicsCount(clubId));
            // AreSame requires the very Post object SendMessage returned, not an equal copy.
            Assert.AreSame(first, Rules.GetPagingCurrentUserClubTopics(clubId, 1, 1).Single());
            Rules.TopClubPost(second.PostId.ToString());
            Assert.IsFalse(second.IsTop);
            // With the top flag cleared, the later-created topic comes first here.
            CollectionAssert.AreEqual(new[] { second, first }, Rules.GetClubTopicMessage(clubId).ToArray());
            // A post group is the topic followed by its replies, and its count includes the topic.
            CollectionAssert.AreEqual(new[] { first, reply }, Rules.GetClubPostGroupsByParentId(clubId, first.PostId).ToArray());
            Assert.AreEqual(2, Rules.GetClubPostGroupsByParentIdCount(clubId, first.PostId));
            // The reply count comes first and the passed viewed value second, so one reply and 7
            // give 1/7.
            Assert.AreEqual("1/7", Rules.GetClubReplyCountAndViewed(first.PostId, 7));

            Rules.AddClubPostPageView(first.PostId);
            Rules.AddClubPostPageView(reply.PostId);
            // A fresh context reads the Viewed counts as they were stored after
            // AddClubPostPageView.
            LorveRelDataContext fresh = new LorveRelDataContext();
            Assert.AreEqual(2, fresh.Posts.Single(p => p.PostId == first.PostId).Viewed);
            Assert.AreEqual(1, fresh.Posts.Single(p => p.PostId == reply.PostId).Viewed);

            // Deleting: one post, a session (topic and replies), a topic with its replies.
            Rules.DeletePostByPostId(reply.PostId.ToString());
            // Deleting the reply leaves only the topic in its group.
            Assert.AreEqual(1, Rules.GetClubPostGroupsByParentIdCount(clubId, first.PostId));
            Rules.ReplyMessage(replier, "再回复", clubId, first.PostId);
            // Deleting the session removes the topic together with the new reply, so the group is
            // empty.
            Rules.DeleteSessionPostByPostId(first.PostId.ToString());
            Assert.AreEqual(0, Rules.GetClubPostGroupsByParentIdCount(clubId, first.PostId));
            Rules.ReplyMessage(replier, "回复二", clubId, second.PostId);
            // This delete takes an int id, unlike the string ids passed to the other deletes.
            Rules.DeleteClubPostByPostId(Rules.GetClubReplyMessageByParentId(clubId, second.PostId).Single().PostId);
            Rules.ReplyMessage(replier, "回复三", clubId, second.PostId);
            Rules.DeleteClubTopicMessageAndReplys(clubId, second.PostId);
            // Both topics are gone now, so the club lists no topics.
            Assert.AreEqual(0, Rules.GetPagingCurrentUserClubTopicsCount(clubId));
        }

        [TestMethod]
        public void TestCurrentUserClubPagingTopics()
        {
            string author = TestSetup.NewMember("话题甲"), other = TestSetup.NewMember("话题乙");
            int clubId = NewClub(author, "话题会" + author, 0);
            Post topic = Rules.SendMessage(author, "话题", "内容", clubId);
            Thread.Sleep(5);
            Post othersTopic = Rules.SendMessage(other, "别人的话题", "内容", clubId);
            Rules.AddClubPostPageView(othersTopic.PostId);
            Rules.AddClubPostPageView(othersTopic.PostId);
            Thread.Sleep(5);
            Rules.ReplyMessage(other, "别人的回复", clubId, topic.PostId);
            Thread.Sleep(5);
            Rules.ReplyMessage(author, "自己的回复", clubId, topic.PostId);
            // Last relies on replies coming back oldest first, which makes own the author's reply.
            Post own = Rules.GetClubReplyMessageByParentId(clubId, topic.PostId).Last();
            Thread.Sleep(5);
            Rules.ReplyMessage(author, "回复别人", clubId, othersTopic.PostId);
            Post ownOnOthers = Rules.GetClubReplyMessageByParentId(clubId, othersTopic.PostId).Single();

            // One row a topic the member wrote in, newest reply first; the row describes the topic.
            Host.SignIn(author);
            // Each row is an object whose properties TestSetup.Value reads by name, so the result
            // is only cast to IEnumerable.
            object[] rows = ((IEnumerable)Rules.GetCurrentUserClubPagingTopics()).Cast<object>().ToArray();
            // One row for each topic the signed-in author posted in: the author's own topic, and
            // the other member's topic it replied to.
            Assert.AreEqual(2, rows.Length);
            // The other member's topic comes first, because the author's reply to it is the latest
            // post.
            Assert.AreEqual(othersTopic.PostId, ((Post)TestSetup.Value(rows[0], "topPost")).PostId);
            Assert.AreEqual("别人的话题", TestSetup.Value(rows[0], "postTitle"));
            Assert.AreEqual("话题乙", TestSetup.Value(rows[0], "author"));
            Assert.AreEqual(other, TestSetup.Value(rows[0], "authorId"));
            Assert.AreEqual(Rules.GetClubPostUrl(othersTopic.PostId, clubId), TestSetup.Value(rows[0], "postUrl"));
            // The first number is the reply count: one reply, the author's.
            Assert.AreEqual("1/3", TestSetup.Value(rows[0], "replyCountAndViewed"));
            Assert.AreEqual(ownOnOthers.PostId, ((Post)TestSetup.Value(rows[0], "lastPost")).PostId);
            object row = rows[1];
            // The author's topic has two replies: the other member's and the author's own.
            Assert.AreEqual(2, TestSetup.Value(row, "replyCount"));
            Assert.AreEqual("2/1", TestSetup.Value(row, "replyCountAndViewed"));
            Assert.AreEqual(topic.PostId, ((Post)TestSetup.Value(row, "topPost")).PostId);
            Assert.AreEqual(own.PostId, ((Post)TestSetup.Value(row, "lastPost")).PostId);
            Assert.AreEqual("话题", TestSetup.Value(row, "postTitle"));
            Assert.AreEqual("话题甲", TestSetup.Value(row, "author"));
            Assert.AreEqual(Rules.GetClubPostUrl(own.PostId, clubId), TestSetup.Value(row, "lastReplyUrl"));
            Assert.AreEqual(Rules.GetLongDateTime(own.CreateDateTime), TestSetup.Value(row, "lastReplyDateTime"));
        }

        [TestMethod]
        public void TestClubVisitors()
        {
            string head = TestSetup.NewMember("访问会长");
            int clubId = NewClub(head, "访问会" + head, 0);
            List<string> visitors = new List<string>();
            // There are 21 visitors, one more than the 20 the recent list is expected to hold.
            for (int i = 0; i < 21; i++)
            {
                visitors.Add(TestSetup.NewMember("访客" + i));
            }
            for (int i = 0; i < 20; i++)
            {
                Rules.AddVisitor(visitors[i], clubId);
                Thread.Sleep(5);
            }
            // A second visit refreshes the first; the 21st visitor pushes out the oldest (the second).
            Rules.AddVisitor(visitors[0], clubId);
            Thread.Sleep(5);
            Rules.AddVisitor(visitors[20], clubId);

            List<string> recent = Rules.GetRecentVisitorListByClubId(clubId, -1).Select(u => u.UserId).ToList();
            Assert.AreEqual(20, recent.Count);
            CollectionAssert.DoesNotContain(recent, visitors[1]);
            // The most recent visit comes first: the 21st visitor, then the first visitor's repeat
            // visit.
            CollectionAssert.AreEqual(new[] { visitors[20], visitors[0] }, Rules.GetRecentVisitorListByClubId(clubId, 2).Select(u => u.UserId).ToArray());
        }

        [TestMethod]
        public void TestClubListsAndSearch()
        {
            string head = TestSetup.NewMember("列表会长"), member = TestSetup.NewMember("列表成员"), friend = TestSetup.NewMember("列表好友"), other = TestSetup.NewMember("列表他人");
            // The key comes from the new head's id, so the searches match only the three clubs
            // made here.
            string key = "搜" + head.Substring(0, 8);
            // The types are 1, 2 and 1. NewClub's pause makes waitingClub the newest club and
            // first the oldest.
            int first = NewClub(head, key + "一", 1);
            int second = NewClub(head, key + "二", 2);
            int waitingClub = NewClub(head, key + "三", 1);
            Rules.AddClubMember(first, member, DateTime.Now, ClubRules.m_3LevelMemberTypeId);
            Rules.AddClubMember(second, member, DateTime.Now, ClubRules.m_3LevelMemberTypeId);
            // In waitingClub the member is only a level-4 applicant, and the member's own lists
            // leave such clubs out.
            Rules.AddClubMember(waitingClub, member, DateTime.Now, ClubRules.m_4LevelMemberTypeId);
            Rules.AddClubMember(first, other, DateTime.Now, ClubRules.m_3LevelMemberTypeId);

            // A member's own clubs (waiting ones left out), newest club first.
            Assert.AreEqual(2, Rules.GetClubListCountByUserId(member));
            // The numbers after the user are page number and page size: page 1 of size 1 holds the
            // newer second, page 2 the older first.
            Assert.AreEqual(second, Rules.GetClubListByUserId(member, 1, 1).Single().ClubId);
            Assert.AreEqual(first, Rules.GetClubListByUserId(member, 2, 1).Single().ClubId);
            // Of the member's approved clubs, only first has type 1.
            Assert.AreEqual(1, Rules.GetClubListCountByUserIdAndType(member, 1));
            Assert.AreEqual(second, Rules.GetClubListByUserIdAndType(member, 2, 1, 10).Single().ClubId);

            // Clubs of the friends, each club once.
            FriendRules.Instance.AddFriend(friend, member, "你好");
            FriendRules.Instance.AcceptFriend(friend, member);
            FriendRules.Instance.AddFriend(friend, other, "你好");
            FriendRules.Instance.AcceptFriend(friend, other);
            Rules.AddClubMember(waitingClub, other, DateTime.Now, ClubRules.m_3LevelMemberTypeId);
            // Newest club first.
            Assert.AreEqual(3, Rules.GetFriendClubListCountByUserId(friend));
            CollectionAssert.AreEqual(new[] { waitingClub, second }, Rules.GetFriendClubListByUserId(friend, 1, 2).Select(c => c.ClubId).ToArray());
            Assert.AreEqual(first, Rules.GetFriendClubListByUserId(friend, 2, 2).Single().ClubId);
            // The type-1 clubs among them are first and waitingClub.
            Assert.AreEqual(2, Rules.GetFriendClubListCountByUserIdAndType(friend, 1));
            Assert.AreEqual(waitingClub, ((IEnumerable<Club>)Rules.GetFriendClubListByUserIdAndType(friend, 1, 1, 1)).Single().ClubId);

            // Clubs a member runs: head or officer.
            Rules.UpgradeClubMemberByUserIdAndClubId(new[] { member }, first);
            Assert.AreEqual(first, Rules.GetOwnClubByUserId(member).Single().ClubId);
            Assert.AreEqual(3, Rules.GetOwnClubByUserId(head).Count());

            // Search by key, type (-1 = any) and city, newest first.
            CollectionAssert.AreEqual(new[] { waitingClub, second, first }, Rules.SearchClubByKeyAndType(key, -1, 1, 10).Select(c => c.ClubId).ToArray());
            // Type 1 matches waitingClub and first, and page 2 of size 1 holds the older one,
            // first.
            Assert.AreEqual(first, Rules.SearchClubByKeyAndType(key, 1, 2, 1).Single().ClubId);
            Assert.AreEqual(3, Rules.GetSearchClubCountByKeyAndType(key, -1));
            Assert.AreEqual(1, Rules.GetSearchClubCountByKeyAndType(key, 2));
            // The arguments are key, type, city, page and size. With any type and city 1, page 2
            // of the three is second.
            Assert.AreEqual(second, Rules.SearchClubByKeyAndTypeAndCity(key, -1, 1, 2, 1).Single().ClubId);
            Assert.AreEqual(first, Rules.SearchClubByKeyAndTypeAndCity(key, 1, 1, 2, 1).Single().ClubId);
            Assert.AreEqual(3, Rules.GetSearchClubCountByKeyAndTypeAndCity(key, -1, 1));
            Assert.AreEqual(2, Rules.GetSearchClubCountByKeyAndTypeAndCity(key, 1, 1));
            // Every club here was created with 1 as the first AddClub argument, so city 2 finds
            // none.
            Assert.AreEqual(0, Rules.GetSearchClubCountByKeyAndTypeAndCity(key, -1, 2));
        }
    }
}

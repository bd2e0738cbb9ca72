/*
 * Exercises the vote plug-in's BusinessRules end to end: creating votes and items, casting votes,
 * the member, friend and site-wide vote lists, topic and reply messages, and the HTML text each
 * action writes to the feed. The acting member is whoever is signed in. TestSetup.NewMember
 * evidently signs the new member in, since UserVote and the list queries name no voter yet credit
 * the member created last. NewVote signs its owner in first, and Cleanup resets the session
 * afterwards. Feed entries are read back through TrackRules, with the first entry taken as the
 * newest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LorveRel.Application.Vote;
using LorveRel.BusinessRules;
using LorveRel.Data;
using LorveRel.Example;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// 投票插件：投票、选项、投票参与、列表、留言和动态文本
    /// </summary>
    [TestClass]
    public class VoteTest
    {
        /// <summary>
        /// Runs after every test; each test leaves the member it created last signed in, so the
        /// session is reset to TestSetup.NewMemberId before the next test.
        /// </summary>
        [TestCleanup]
        public void Cleanup()
        {
            Host.SignIn(TestSetup.NewMemberId);
        }

        /// <summary>
        /// Signs the owner in, then adds two items in order, 甲 then 乙, so callers can take 甲 at
        /// index 0 and 乙 at index 1 of GetItemsByVoteId; the owner is still signed in on return.
        /// </summary>
        private static int NewVote(string userId, string title, DateTime end)
        {
            Host.SignIn(userId);
            int voteId = BusinessRules.Instance.AddVote(userId, title, "说明", 1, end);
            BusinessRules.Instance.AddItemForVote(voteId, "甲");
            BusinessRules.Instance.AddItemForVote(voteId, "乙");
            return voteId;
        }

        /// <summary>
        /// Collects the text property of the member's feed entries, asking TrackRules for 10; tests
        /// read index 0 as the newest entry.
        /// </summary>
        private static List<string> FeedTexts(string userId)
        {
            List<string> texts = new List<string>();
            foreach (object entry in (IEnumerable)TrackRules.Instance.GetTrackByUserId(userId, 10))
            {
                texts.Add((string)TestSetup.Value(entry, "text"));
            }
            return texts;
        }

        [TestMethod]
        public void TestAddVote()
        {
            string userId = TestSetup.NewMember("投票甲");
            // The title holds < and >, so the feed check below shows the stored title stays raw
            // while the feed text is encoded.
            int voteId = BusinessRules.Instance.AddVote(userId, "C# <or> F#", "说明", 1, DateTime.Now.AddDays(7));
            BusinessRules.Instance.AddItemForVote(voteId, "C#");
            BusinessRules.Instance.AddItemForVote(voteId, "F#");

            Vote vote = BusinessRules.Instance.GetVoteInfoByVoteId(voteId);
            Assert.AreEqual("C# <or> F#", vote.Title);
            Assert.IsTrue(vote.IsEnable);
            List<Item> items = BusinessRules.Instance.GetItemsByVoteId(voteId).ToList();
            CollectionAssert.AreEqual(new[] { "C#", "F#" }, items.Select(i => i.ItemContent).ToArray());
            Assert.AreEqual("F#", BusinessRules.Instance.GetItemInfoByItemId(items[1].ItemId).ItemContent);
            // An unknown id gives null for votes and items alike.
            Assert.IsNull(BusinessRules.Instance.GetVoteInfoByVoteId(-1));
            Assert.IsNull(BusinessRules.Instance.GetItemInfoByItemId(-1));

            // The "started" track, HTML-encoded in the feed as the home page shows it (ASCII titles:
            // Mono's HtmlEncode also writes CJK letters as numeric references).
            Assert.AreEqual("发起了投票 <a href='/Vote/VoteDetail.aspx?voteid=" + voteId + "'>C# &lt;or&gt; F#</a>", FeedTexts(userId)[0]);

            // Deleting only disables: the vote is still returned afterwards, with IsEnable false.
            BusinessRules.Instance.DeleteVoteByVoteId(voteId);
            Assert.IsFalse(BusinessRules.Instance.GetVoteInfoByVoteId(voteId).IsEnable);
        }

        [TestMethod]
        public void TestUserVote()
        {
            string owner = TestSetup.NewMember("投票乙");
            int voteId = NewVote(owner, "Saturday & Sunday", DateTime.Now.AddDays(7));
            List<Item> items = BusinessRules.Instance.GetItemsByVoteId(voteId).ToList();

            string first = TestSetup.NewMember("投票丙");
            Assert.IsFalse(BusinessRules.Instance.IsVoted(first, voteId));
            // UserVote takes only an item id; the vote goes to the member signed in last, here
            // first, which is why IsVoted is true for first below.
            BusinessRules.Instance.UserVote(items[0].ItemId);
            // Vote counts are kept by a separate call, once per voter: second's two items below
            // still add 1, giving VotedCount 2 while 甲 reaches 2 and 乙 1.
            BusinessRules.Instance.AddVoteCount(voteId);
            // Writes the participation entry; the & in the title comes out as &amp; in the feed.
            BusinessRules.Instance.AddVoteTrack(voteId, 1);
            Assert.AreEqual("参与了投票 <a href='/Vote/VoteDetail.aspx?voteid=" + voteId + "'>Saturday &amp; Sunday</a>", FeedTexts(first)[0]);
            string second = TestSetup.NewMember("投票丁");
            BusinessRules.Instance.UserVote(items[0].ItemId);
            BusinessRules.Instance.UserVote(items[1].ItemId);
            BusinessRules.Instance.AddVoteCount(voteId);

            Assert.IsTrue(BusinessRules.Instance.IsVoted(first, voteId));
            // The owner created the vote but cast nothing, so IsVoted is false.
            Assert.IsFalse(BusinessRules.Instance.IsVoted(owner, voteId));
            Assert.AreEqual(2, BusinessRules.Instance.GetItemInfoByItemId(items[0].ItemId).ItemVotedCount);
            Assert.AreEqual(1, BusinessRules.Instance.GetItemInfoByItemId(items[1].ItemId).ItemVotedCount);
            Assert.AreEqual(2, BusinessRules.Instance.GetVoteInfoByVoteId(voteId).VotedCount);

            // Each member once, the latest voter first, named through the API.
            List<VoteUserData> people = BusinessRules.Instance.GetPeopleInVote(voteId);
            CollectionAssert.AreEqual(new[] { second, first }, people.Select(p => p.UserId).ToArray());
            CollectionAssert.AreEqual(new[] { "投票丁", "投票丙" }, people.Select(p => p.FullName).ToArray());

            // second chose both items; AreEquivalent is used because the order of the rows is not
            // pinned, and a member with no votes gets an empty list.
            List<User_Vote> chosen = BusinessRules.Instance.GetPeopleVoteItemByUserId(second, voteId);
            CollectionAssert.AreEquivalent(new[] { "甲", "乙" }, chosen.Select(uv => uv.Item.ItemContent).ToArray());
            Assert.AreEqual(0, BusinessRules.Instance.GetPeopleVoteItemByUserId(owner, voteId).Count);
        }

        [TestMethod]
        public void TestVoteLists()
        {
            string friend1 = TestSetup.NewMember("投票戊");
            int friendVote1 = NewVote(friend1, "朋友的投票一", DateTime.Now.AddDays(3));
            int friendVote2 = NewVote(friend1, "朋友的投票二", DateTime.Now.AddDays(3));
            string friend2 = TestSetup.NewMember("投票己");
            int friendVote3 = NewVote(friend2, "朋友的投票三", DateTime.Now.AddDays(3));
            BusinessRules.Instance.DeleteVoteByVoteId(NewVote(friend2, "删掉的投票", DateTime.Now.AddDays(3)));

            string me = TestSetup.NewMember("投票庚");
            FriendRules.Instance.AcceptFriend(friend1, me);
            FriendRules.Instance.AcceptFriend(friend2, me);
            // Taken while me is signed in and has no votes yet, so me's two new votes must leave
            // this count unchanged at the end.
            int allBefore = BusinessRules.Instance.GetAllVotesCount();
            // Ends yesterday, so it is the one vote the true flag selects below; running and
            // friendVote1 fall under false.
            int ended = NewVote(me, "已结束", DateTime.Now.AddDays(-1));
            int running = NewVote(me, "进行中", DateTime.Now.AddDays(1));
            // Voting in a friend's vote makes it one of mine too, counted once for two items.
            BusinessRules.Instance.UserVote(BusinessRules.Instance.GetItemsByVoteId(friendVote1).First().ItemId);
            BusinessRules.Instance.UserVote(BusinessRules.Instance.GetItemsByVoteId(friendVote1).Last().ItemId);

            BusinessRules rules = BusinessRules.Instance;
            // 3 = running + ended + friendVote1; the two items me chose in friendVote1 count as
            // one vote.
            Assert.AreEqual(3, rules.GetMyVotesByUserIdCount(me));
            Assert.AreEqual(1, rules.GetMyVotesByUserIdCount(me, true));
            Assert.AreEqual(2, rules.GetMyVotesByUserIdCount(me, false));
            // Newest-created first: running was made after ended, and friendVote1 before both,
            // even though me voted in it last.
            CollectionAssert.AreEqual(new[] { running, ended, friendVote1 }, rules.GetMyVotesByUserId(me, 0, 10).Select(v => v.VoteId).ToArray());
            // The second argument is a row offset and the third a row count: offset 1, count 1
            // gives the second row of the list above, ended.
            CollectionAssert.AreEqual(new[] { ended }, rules.GetMyVotesByUserId(me, 1, 1).Select(v => v.VoteId).ToArray());
            CollectionAssert.AreEqual(new[] { ended }, rules.GetMyVotesByUserId(me, 0, 10, true).Select(v => v.VoteId).ToArray());
            CollectionAssert.AreEqual(new[] { running, friendVote1 }, rules.GetMyVotesByUserId(me, 0, 10, false).Select(v => v.VoteId).ToArray());

            // A member's own votes, the disabled one left out.
            Assert.AreEqual(1, rules.GetVotesListByUserIdCount(friend2));
            Assert.AreEqual(2, rules.GetVotesListByUserIdCount(friend1));
            // friend1's list is friendVote2, friendVote1, newest first; skipping 1 and taking up
            // to 5 leaves only friendVote1.
            CollectionAssert.AreEqual(new[] { friendVote1 }, rules.GetVotesListByUserId(friend1, 1, 5).Select(v => v.VoteId).ToArray());

            // Every vote of every friend of the signed-in member.
            Assert.AreEqual(3, rules.GetFriendVotesByUserIdCount(me));
            // Three, not four, because friend2's disabled vote is left out; listed newest first,
            // friendVote3 down to friendVote1.
            CollectionAssert.AreEqual(new[] { friendVote3, friendVote2, friendVote1 }, rules.GetFriendVotesByUserId(me, 0, 10).Select(v => v.VoteId).ToArray());
            CollectionAssert.AreEqual(new[] { friendVote2 }, rules.GetFriendVotesByUserId(me, 1, 1).Select(v => v.VoteId).ToArray());

            // Everybody else's enabled votes: mine are not among them.
            Assert.AreEqual(allBefore, rules.GetAllVotesCount());
            // 1000 is taken to exceed the number of votes, so this is the whole list, against
            // which offset 1, count 1 is checked.
            List<int> all = rules.GetAllVotes(0, 1000).Select(v => v.VoteId).ToList();
            Assert.AreEqual(allBefore, all.Count);
            CollectionAssert.Contains(all, friendVote3);
            CollectionAssert.DoesNotContain(all, running);
            Assert.AreEqual(all[1], rules.GetAllVotes(1, 1).Single().VoteId);
        }

        [TestMethod]
        public void TestVoteMessages()
        {
            string userId = TestSetup.NewMember("投票辛");
            int voteId = NewVote(userId, "留言的投票", DateTime.Now.AddDays(1));
            // Topics come back newest first, so topics[1] below is the first topic.
            BusinessRules.Instance.SendMessage(userId, "第一个话题", voteId);
            BusinessRules.Instance.SendMessage(userId, "第二个话题", voteId);
            List<VoteMessage> topics = BusinessRules.Instance.GetVoteTopicMessage(voteId).ToList();
            CollectionAssert.AreEqual(new[] { "第二个话题", "第一个话题" }, topics.Select(m => m.MessageContent).ToArray());
            int topic = topics[1].MessageId;
            // Replies hang off their parent's message id and are listed oldest first; they are not
            // counted as topics, so the topic count stays 2.
            BusinessRules.Instance.ReplyMessage(userId, "回复一", voteId, topic);
            BusinessRules.Instance.ReplyMessage(userId, "回复二", voteId, topic);

            CollectionAssert.AreEqual(new[] { "回复一", "回复二" },
                BusinessRules.Instance.GetVoteReplyMessageByParentId(voteId, topic).Select(m => m.MessageContent).ToArray());
            Assert.AreEqual(2, BusinessRules.Instance.GetVoteTopicMessage(voteId).Count());

            // Removes the topic and its replies; the other topic stays.
            BusinessRules.Instance.DeleteVoteTopicMessageAndReplys(voteId, topic);
            CollectionAssert.AreEqual(new[] { "第二个话题" }, BusinessRules.Instance.GetVoteTopicMessage(voteId).Select(m => m.MessageContent).ToArray());
            Assert.AreEqual(0, BusinessRules.Instance.GetVoteReplyMessageByParentId(voteId, topic).Count());
        }
    }
}

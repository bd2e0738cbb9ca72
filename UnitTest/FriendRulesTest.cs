/*
 * Drives FriendRules between newly created members and reads the Friends table directly through
 * Row, which returns the one-way row from a user to a friend, or null. A request writes only the
 * requester's row. Accepting makes the pair mutual and writes feed tracks, and removing deletes
 * both rows. The list and search tests use unique names and sort results before comparing them.
 */
using System;
using System.Linq;
using LorveRel.BusinessRules;
using LorveRel.Data;
using LorveRel.Example;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// FriendRules: request, accept, remove, the friend lists and the member search.
    /// </summary>
    [TestClass]
    public class FriendRulesTest
    {
        [TestCleanup]
        public void Cleanup()
        {
            Host.SignIn(TestSetup.NewMemberId);
        }

        private static Friend Row(string userId, string friendId)
        {
            return LorveRelDataContext.Instance.Friends.SingleOrDefault(f => f.UserId == userId && f.FriendId == friendId);
        }

        [TestMethod]
        public void TestRequestAcceptRemove()
        {
            string a = MemberTest.NewMember("甲");
            string b = MemberTest.NewMember("乙");
            // A request stores one row from a to b carrying the message; b has no row back until
            // acceptance.
            FriendRules.Instance.AddFriend(a, b, "你好");
            Assert.AreEqual("你好", Row(a, b).Request);
            Assert.IsFalse(FriendRules.Instance.IsFriend(a, b));
            Assert.IsNull(Row(b, a));

            // Acceptance clears the request text, makes both directions report true and writes
            // each side a type-0 friend track with the other member's id and name.
            FriendRules.Instance.AcceptFriend(a, b);
            Assert.IsTrue(FriendRules.Instance.IsFriend(a, b));
            Assert.IsTrue(FriendRules.Instance.IsAcceptedFriend(b, a));
            Assert.AreEqual("", Row(a, b).Request);
            Assert.AreEqual(b + "#####乙" + b, MemberTest.FriendTracks(a, 0).Single().TrackContent);
            Assert.AreEqual(a + "#####甲" + a, MemberTest.FriendTracks(b, 0).Single().TrackContent);

            // Removing from either side deletes both rows.
            FriendRules.Instance.RemoveFiend(b, a);
            Assert.IsNull(Row(a, b));
            Assert.IsNull(Row(b, a));
        }

        [TestMethod]
        public void TestFriendLists()
        {
            string a = MemberTest.NewMember("列表");
            string b = MemberTest.NewMember("列表");
            string c = MemberTest.NewMember("列表");
            string d = MemberTest.NewMember("列表");
            // AcceptFriend works without an earlier request. d has only a pending request and is
            // left out of every list.
            FriendRules.Instance.AcceptFriend(a, b);
            FriendRules.Instance.AcceptFriend(c, a);
            FriendRules.Instance.AddFriend(a, d, "");
            Host.SignIn(a);

            // The lists have no asserted order, so both sides are sorted.
            string[] friends = new[] { b, c }.OrderBy(x => x).ToArray();
            CollectionAssert.AreEqual(friends, FriendRules.Instance.GetCurrentUserFriends().Select(u => u.UserId).OrderBy(x => x).ToArray());
            CollectionAssert.AreEqual(friends, FriendRules.Instance.GetCurrentUserFriendsBasicData().Select(u => u.UserId).OrderBy(x => x).ToArray());
            CollectionAssert.AreEqual(friends, FriendRules.Instance.GetFriendsByUserId(a).Select(u => u.UserId).OrderBy(x => x).ToArray());
            CollectionAssert.AreEqual(friends, ((IQueryable<User>)FriendRules.Instance.GetCurrentUserFriendsObject()).Select(u => u.UserId).OrderBy(x => x).ToArray());
            CollectionAssert.AreEqual(friends, FriendRules.Instance.GetFriendsListByUserId(a, -1).Select(u => u.UserId).OrderBy(x => x).ToArray());
            // The count argument caps the list: -1 gives all, 1 gives one, 0 gives none.
            Assert.AreEqual(1, FriendRules.Instance.GetFriendsListByUserId(a, 1).Count());
            Assert.AreEqual(0, FriendRules.Instance.GetFriendsListByUserId(a, 0).Count());
        }

        [TestMethod]
        public void TestSearchByNameAndCity()
        {
            string name = "搜索" + Guid.NewGuid().ToString("N");
            string[] ids = Enumerable.Range(0, 3).Select(i => MemberTest.NewMember(name)).ToArray();
            // The detail row is written without a user id. Only ids[2], the last member created,
            // is expected to match city 1.
            UserRules.Instance.InsertUserDetailInfo(4, 5, "", 1, 2, 6, "", "", 3, "", 1, "");

            Assert.AreEqual(3, FriendRules.Instance.GetSearchFriendsByNameCount(name));
            Assert.AreEqual(0, FriendRules.Instance.GetSearchFriendsByNameCount(name + "无"));
            // The first number is how many rows to skip and the second how many to take: 0 and 2
            // give two of the three, 2 and 2 give the last one.
            Assert.AreEqual(2, FriendRules.Instance.SearchFriendsByName(name, 0, 2).Count);
            Assert.AreEqual(1, FriendRules.Instance.SearchFriendsByName(name, 2, 2).Count);
            Assert.AreEqual(1, FriendRules.Instance.GetSearchFriendsByNameAndCityIdCount(name, 1));
            Assert.AreEqual(ids[2], FriendRules.Instance.SearchFriendsByNameAndCityId(name, 1, 0, 10).Single().UserId);
            // Skipping the single city match leaves nothing.
            Assert.AreEqual(0, FriendRules.Instance.SearchFriendsByNameAndCityId(name, 1, 1, 10).Count);
        }
    }
}

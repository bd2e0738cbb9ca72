/*
 * Manages friendships held as directed rows in the Friends table, each carrying UserId, FriendId,
 * IsAccepted and Request text, plus a user search by name and city with paging. A request writes
 * one pending row from requester to target. Accepting marks rows in both directions as accepted,
 * and removal deletes both directions. Every query and submit runs through the shared data context
 * singleton, so all methods share its change tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;

using LorveRel.Api;
using LorveRel.Data;

namespace LorveRel.BusinessRules
{
    public class FriendRules
    {
        /// <summary>
        /// Shared instance; the private constructor means callers reach these rules only through
        /// this field.
        /// </summary>
        public static FriendRules Instance = new FriendRules();

        /// <summary>
        /// Returns the shared context on each access rather than holding its own, so every method
        /// reads and writes through the same tracked entities.
        /// </summary>
        public LorveRelDataContext m_DataContext
        { get { return LorveRelDataContext.Instance; } }

        #region Constructor

        private FriendRules()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only rows owned by userId with IsAccepted set count; the User on the FriendId side is
        /// returned through FriendUser.
        /// </summary>
        public List<User> GetFriendsByUserId(string userId)
        {
            return (from f in m_DataContext.Friends
                    where f.UserId == userId && f.IsAccepted == true
                    select f.FriendUser).ToList();
        }

        public List<User> GetCurrentUserFriends()
        {
            // The current user's id comes from UserRules through Context.Get.
            string curUserId = Context.Get<UserRules>(UserRules.Instance).GetCurrentUserId();

            return (from f in m_DataContext.Friends
                    where f.UserId == curUserId && f.IsAccepted == true
                    select f.FriendUser).ToList();
        }

        /// <summary>
        /// select all friends
        /// </summary>
        public List<UserBasicData> GetCurrentUserFriendsBasicData()
        {
            string curUserId = Context.Get<UserRules>(UserRules.Instance).GetCurrentUserId();

            return (//此处用to list则immediately evaluate return by value, 无此优化在接下来datacontext dispose
                from f in m_DataContext.Friends
                where f.UserId == curUserId && f.IsAccepted
                select new UserBasicData
                {
                    // Projecting into UserBasicData keeps only the name and id, so the returned
                    // items carry no reference to tracked entities.
                    FullName = f.FriendUser.FullName,
                    UserId = f.FriendUser.UserId
                }).ToList();
        }

        /// <summary>
        /// Returns the query itself without running it; each enumeration runs it against the shared
        /// context at that moment.
        /// </summary>
        public object GetCurrentUserFriendsObject()
        {
            string curUserId;
            curUserId = Context.Get<UserRules>(UserRules.Instance).GetCurrentUserId();
            return from f in m_DataContext.Friends
                   where f.UserId == curUserId && f.IsAccepted == true
                   select f.FriendUser;
        }

        public bool IsFriend(string userId, string friendId)
        {
            return IsFriend(userId, friendId, true);
        }

        /// <summary>
        /// Any matching row with the requested accepted state gives true. The public overload
        /// always passes true, so it answers the same as IsAcceptedFriend.
        /// </summary>
        private bool IsFriend(string userId, string friendId, bool isAccepted)
        {
            var fr = from f in m_DataContext.Friends
                     where f.UserId == userId && f.FriendId == friendId && f.IsAccepted == isAccepted
                     select f.User;

            if (fr.Count() > 0)
                return true;
            else
                return false;
        }

        public bool IsAcceptedFriend(string userId, string friendId)
        {
            var fr = from f in m_DataContext.Friends
                     where f.UserId == userId && f.FriendId == friendId && f.IsAccepted == true
                     select f.User;

            if (fr.Count() > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// A public request always starts pending, with isAccepted false.
        /// </summary>
        public void AddFriend(string userId, string friendId, string request)
        {
            AddFriend(userId, friendId, false, request);
        }

        /// <summary>
        /// will modify if pair existed; 
        /// specify always because sometimes only accept
        /// </summary>
        private void AddFriend(string userId, string friendId, bool isAccepted, string request)
        {
            // Self-pairs are ignored.
            if (userId == friendId) return;

            var existingPair = from f in m_DataContext.Friends
                     where f.UserId == userId && f.FriendId == friendId
                     select f.User;

            Friend friend;
            // For an existing pair, a write happens only when the accepted state differs. For
            // example, a second pending request on a pending row changes nothing, not even the
            // Request text.
            if (existingPair.Count() > 0)
            {
                friend = (from f in m_DataContext.Friends
                          where f.UserId == userId && f.FriendId == friendId
                          select f).SingleOrDefault();

                if (friend.IsAccepted != isAccepted)
                {
                    friend.IsAccepted = isAccepted;
                    friend.Request = request;
                    // With ContinueOnConflict, every change is attempted before any conflicts are
                    // reported.
                    m_DataContext.SubmitChanges(ConflictMode.ContinueOnConflict);
                    if (isAccepted)
                    {
                        // The track entry is written for userId and carries the friend's id and
                        // full name, only when the row becomes accepted.
                        string friend_name = UserRules.Instance.GetUserByUserId(friendId).FullName;

                        ApiHelper.Instance.AppendTodayTrack(userId, typeof(LorveRel.SystemApps.FriendApplication), 0, new string[] { friendId, friend_name });
                    }
                }
                return;
            }

            friend = new Friend()
            {
                UserId = userId,
                FriendId = friendId,
                IsAccepted = isAccepted,
                Request = request
            };

            m_DataContext.Friends.InsertOnSubmit(friend);
            m_DataContext.SubmitChanges();

            if (isAccepted)
            {
                string friend_name = UserRules.Instance.GetUserByUserId(friendId).FullName;
                ApiHelper.Instance.AppendTodayTrack(userId, typeof(LorveRel.SystemApps.FriendApplication), 0, new string[] { friendId, friend_name });
            }
        }

        public void AcceptFriend(string requestUserId, string myUserId)
        {
            // Writes both directions. Example: A requests B, which leaves row A→B pending. B then
            // calls AcceptFriend(A, B), which flips A→B to accepted and records a track for A;
            // then B→A is inserted as accepted and a track is recorded for B.
            if (requestUserId == myUserId) return;

            AddFriend(requestUserId, myUserId, true, "");
            AddFriend(myUserId, requestUserId, true, "");


        }

        /// <summary>
        /// beginId is a row offset passed to Skip, not a user id. The search covers all users, not
        /// just friends. The count methods below use the same filters to give paging totals.
        /// </summary>
        public List<User> SearchFriendsByName(string Name, int beginId, int pageSize)
        {
            return m_DataContext.Users.Where(u => u.FullName.Contains(Name))
                    .Skip(beginId).Take(pageSize).ToList<User>();
        }

        public List<User> SearchFriendsByNameAndCityId(string Name, int CityId, int beginId, int pageSize)
        {
            return m_DataContext.Users.Where(u => u.FullName.Contains(Name) && u.CityId == CityId)
                    .Skip(beginId).Take(pageSize).ToList<User>();
        }

        public int GetSearchFriendsByNameAndCityIdCount(string Name, int CityId)
        {
            return m_DataContext.Users.Where(u => u.FullName.Contains(Name) && u.CityId == CityId).Count<User>();
        }

        public int GetSearchFriendsByNameCount(string Name)
        {
            return m_DataContext.Users.Where(u => u.FullName.Contains(Name)).Count<User>();
        }

        /// <summary>
        /// An amount of -1 returns every accepted friend; any other value goes to Take. The result
        /// stays a deferred query.
        /// </summary>
        public IEnumerable<User> GetFriendsListByUserId(string userId, int amount)
        {
            var friend_list = from friend in m_DataContext.Friends
                              where friend.UserId == userId && friend.IsAccepted == true //******ACCEPTED
                              join user in m_DataContext.Users on friend.FriendId equals user.UserId
                              select user;

            if (amount == -1)
                return friend_list;
            else
                return friend_list.Take(amount);
        }

        /// <summary>
        /// Deletes rows in both directions, whatever their accepted state, and then applies them in
        /// one submit.
        /// </summary>
        public void RemoveFiend(string userId, string friendId)
        {
            IEnumerable<Friend> some_friends = from friend in m_DataContext.Friends
                                               where friend.FriendId == friendId && friend.UserId == userId
                                               select friend;
            foreach (Friend friend in some_friends)
            {
                m_DataContext.Friends.DeleteOnSubmit(friend);
            }

            IEnumerable<Friend> some_friends2 = from friend in m_DataContext.Friends
                                                where friend.FriendId == userId && friend.UserId == friendId
                                                select friend;
            foreach (Friend friend in some_friends2)
            {
                m_DataContext.Friends.DeleteOnSubmit(friend);
            }

            m_DataContext.SubmitChanges();
        }

        #endregion



    }
}

/*
 * Handles votes: creating a vote and its options, recording ballots, listing the votes a member
 * created or voted in, listing friends' and public votes, listing voters, and a threaded message
 * board for each vote. Every query and save goes through the one data context held by an instance,
 * and Instance hands out a new object on each access, so entities are saved only by SubmitChanges
 * on the instance that loaded them. A vote is deleted by setting IsEnable to false, and the list
 * and count queries keep only enabled votes. UserVote raises the chosen item's count, while the
 * vote's VotedCount is raised separately by AddVoteCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using LorveRel.Api;

namespace LorveRel.Application.Vote
{
    /// <summary>
    /// 投票应用程序包业务规则层
    /// </summary>
    public class BusinessRules : LorveRelApplication
    {
        /// <summary>
        /// Entities returned by this class stay tracked by this context, and SubmitChanges on the
        /// same instance saves any edits made to them.
        /// </summary>
        private LorveRelVoteDataContext m_DataContext = new LorveRelVoteDataContext();

        /// <summary>
        /// Resolved once, when the type is first used, and shared by all instances and callers.
        /// </summary>
        public static IApiHelper ApiHelperInstance = LorveRelAppPool.Instance.GetApiHelper();

        /// <summary>
        /// 应用程序的实例化
        /// </summary>
        public static BusinessRules Instance
        {
            // Each access builds a new instance and so a new data context. Changes pending in one
            // instance are not seen by another until they are submitted.
            get { return new BusinessRules(); }
        }

        #region 动态相关

        /// <summary>
        /// 添加投票动态
        /// </summary>
        /// <param name="voteId"></param>
        /// <param name="type"></param>
        public void AddVoteTrack(int voteId, int type)
        {
            // GetVoteInfoByVoteId returns null for an unknown id, and then reading Title throws
            // before any track is written. AddVote calls this only after SubmitChanges, so the new
            // row can be found.
            string title = GetVoteInfoByVoteId(voteId).Title;
            string location = "/Vote/VoteDetail.aspx?voteid=" + voteId;
            // The track is recorded for the current member, not for the vote's owner. The
            // parameter order of location and then title is the order GetTrackText reads as
            // parameters[0] and parameters[1].
            ApiHelperInstance.AddTrack(ApiHelperInstance.GetCurrentUserId(), typeof(BusinessRules), type, new string[] { location, title });
        }

        /// <summary>
        /// 获取投票动态文本
        /// </summary>
        /// <param name="type"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public override string GetTrackText(int type, params string[] parameters)
        {
            string result = "";
            // Type 0 means the member started the vote and type 1 means the member took part; any
            // other type returns an empty string. Both cases need at least two parameters. For
            // ["/Vote/VoteDetail.aspx?voteid=5", "Lunch"] with type 0, the result is "发起了投票 <a
            // href='/Vote/VoteDetail.aspx?voteid=5'>Lunch</a>".
            switch (type)
            {
                case 0:
                    result = string.Format("<a href='{0}'>{1}</a>", WebUtility.HtmlEncode(parameters[0]), WebUtility.HtmlEncode(parameters[1]));
                    result = "发起了投票 " + result;
                    break;
                case 1:
                    result = string.Format("<a href='{0}'>{1}</a>", WebUtility.HtmlEncode(parameters[0]), WebUtility.HtmlEncode(parameters[1]));
                    result = "参与了投票 " + result;
                    break;
            }
            return result;
        }

        #endregion


        #region 投票查询

        /// <summary>
        /// 判断是否投票过
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="voteId"></param>
        /// <returns></returns>
        public bool IsVoted(string userId, int voteId)
        {
            // Ballots belong to items, so the vote is reached through Item.VoteId, and a ballot on
            // any item counts. Disabled votes are not excluded.
            var query = m_DataContext.User_Votes.Where(vcc => vcc.UserId == userId && vcc.Item.VoteId == voteId);
            if (query.Count() > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 获取投票个数根据用户id
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetMyVotesByUserIdCount(string userId)
        {

            // Combines the votes the member created with the vote of every ballot the member cast.
            // A vote voted on through several items, or both created and voted on, appears several
            // times before de-duplication.
            List<LorveRel.Application.Vote.Vote> votes = (from vote
                                                          in m_DataContext.Votes
                                                          where vote.UserId == userId
                                                          select vote).ToList();

            var userVotes = m_DataContext.User_Votes.Where(it => it.UserId == userId);

            // Each ballot appends its vote, so the list can hold many copies of one vote.
            foreach (var userVote in userVotes)
            {
                votes.Add(userVote.Item.Vote);
            }


            // A data context returns the same object for the same row, so the default Distinct
            // drops repeated votes loaded through this context.
            return (from v in votes
                    where v.IsEnable
                    select v).Distinct().ToList().Count;
        }

        /// <summary>
        /// 获取投票个数根据用户id和是否结束
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetMyVotesByUserIdCount(string userId, bool isEnd)
        {

            // Builds the same combined list as the one-argument overload, then splits it by end
            // time.
            List<LorveRel.Application.Vote.Vote> votes = (from vote
                                                          in m_DataContext.Votes
                                                          where vote.UserId == userId
                                                          select vote).ToList();

            var userVotes = m_DataContext.User_Votes.Where(it => it.UserId == userId);
            
  
            foreach(var userVote in userVotes)
            {
                votes.Add(userVote.Item.Vote);
            }

            // Both comparisons are strict, so a vote whose EndDateTime equals the current time is
            // counted as neither ended nor running.
            if (isEnd)
                return (from v in votes
                        where v.EndDateTime < DateTime.Now && v.IsEnable
                        select v).Distinct(new VoteComparer()).ToList().Count;
            else
                return (from v in votes
                        where v.EndDateTime > DateTime.Now && v.IsEnable
                        select v).Distinct(new VoteComparer()).ToList().Count;
        }

        /// <summary>
        /// 获取投票列表根据用户id和是否结束
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="beginId"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<LorveRel.Application.Vote.Vote> GetMyVotesByUserId(string userId, int beginId, int pageSize, bool isEnd)
        {

            // Must use the same filters as the matching count overload, or the page count and the
            // pages disagree.
            List<LorveRel.Application.Vote.Vote> votes = (from vote
                                                          in m_DataContext.Votes
                                                          where vote.UserId == userId
                                                          select vote).ToList();

            var userVotes = m_DataContext.User_Votes.Where(it => it.UserId == userId);


            foreach (var userVote in userVotes)
            {
                votes.Add(userVote.Item.Vote);
            }

            // Sorting happens before Distinct, and Distinct keeps the first copy in order, so
            // pages stay newest start first. beginId is a row offset, not a vote id: beginId 10
            // with pageSize 10 returns rows 11 to 20.
            if (isEnd)
                return (from v in votes
                        where v.EndDateTime < DateTime.Now && v.IsEnable
                        orderby v.StartDateTime descending
                        select v).Distinct(new VoteComparer()).Skip(beginId).Take(pageSize).ToList();
            else
                return (from v in votes
                        where v.EndDateTime > DateTime.Now && v.IsEnable
                        orderby v.StartDateTime descending
                        select v).Distinct(new VoteComparer()).Skip(beginId).Take(pageSize).ToList();
        }

        /// <summary>
        /// 获取投票列表根据用户id
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="beginId"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<LorveRel.Application.Vote.Vote> GetMyVotesByUserId(string userId, int beginId, int pageSize)
        {

            // Lists the votes a member created or voted in, filtered by IsEnable, newest start
            // first, then paged.
            List<LorveRel.Application.Vote.Vote> votes = (from vote
                                                          in m_DataContext.Votes
                                                          where vote.UserId == userId
                                                          select vote).ToList();

            var userVotes = m_DataContext.User_Votes.Where(it => it.UserId == userId);


            foreach (var userVote in userVotes)
            {
                votes.Add(userVote.Item.Vote);
            }

            return (from v in votes
                    where v.IsEnable
                    orderby v.StartDateTime descending
                    select v).Distinct(new VoteComparer()).Skip(beginId).Take(pageSize).ToList();
        }

        /// <summary>
        /// 获取投票个数根据朋友id
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetVotesListByUserIdCount(string userId)
        {

            // Counts only the votes this user created. Ballots are not included here, unlike
            // GetMyVotesByUserIdCount.
            var votes = (from voteslist
                             in m_DataContext.Votes
                        where voteslist.UserId == userId
                        select voteslist).ToList();

            return votes.Where<Vote>(v => v.IsEnable).Distinct(new VoteComparer()).ToList().Count;
        }

        /// <summary>
        /// 获取投票列表根据朋友id
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="beginId"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<LorveRel.Application.Vote.Vote> GetVotesListByUserId(string userId, int beginId, int pageSize)
        {

            var votes = (from voteslist
                            in m_DataContext.Votes
                        where voteslist.UserId == userId
                        select voteslist).ToList();

            // Pages the enabled votes newest start first. beginId is a row offset.
            return votes.Where<Vote>(v => v.IsEnable).OrderByDescending(v => v.StartDateTime).Distinct(new VoteComparer()).Skip(beginId).Take(pageSize).ToList();
            
        }

        /// <summary>
        /// 获取朋友投票数
        /// </summary>
        /// <returns></returns>
        public int GetFriendVotesByUserIdCount(string userId)
        {
            List<LorveRel.Application.Vote.Vote> votes = new List<LorveRel.Application.Vote.Vote>();
            // The friends come from the current member's friend list in ApiHelperInstance.
            List<UserBasicData> friends = ApiHelperInstance.GetCurrentUserFriends();

            foreach (UserBasicData f in friends)
            {
                IQueryable<LorveRel.Application.Vote.Vote> FVotes = from fv
                                                                    in m_DataContext.Votes
                                                                    where fv.UserId == f.UserId
                                                                    select fv;
                // Count runs one query, and AddRange enumerates the same query again, so each
                // friend with votes costs two round trips.
                if (FVotes.Count() > 0)
                {
                    votes.AddRange(FVotes);
                }
            }

            // No de-duplication is done; this is the number of enabled votes created by friends.
            return votes.Where<Vote>(v => v.IsEnable).ToList().Count;
        }


        /// <summary>
        /// 获取朋友投票列表
        /// </summary>
        /// <param name="beginId"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<LorveRel.Application.Vote.Vote> GetFriendVotesByUserId(string userId, int beginId, int pageSize)
        {
            List<LorveRel.Application.Vote.Vote> votes = new List<LorveRel.Application.Vote.Vote>();
            List<UserBasicData> friends = ApiHelperInstance.GetCurrentUserFriends();

            foreach (UserBasicData f in friends)
            {
                IQueryable<LorveRel.Application.Vote.Vote> FVotes = from fv
                                                                    in m_DataContext.Votes
                                                                    where fv.UserId == f.UserId
                                                                    select fv;
                if (FVotes.Count() > 0)
                {
                    foreach (LorveRel.Application.Vote.Vote v in FVotes)
                    {
                        votes.Add(v);
                    }
                }
            }

            // Friends' enabled votes are sorted by start time, newest first, after all friends are
            // gathered, so paging covers every friend together.
            return votes.Where<Vote>(v => v.IsEnable).OrderByDescending(v => v.StartDateTime).Skip(beginId).Take(pageSize).ToList();
        }

        #endregion

        #region 获取所有公开性投票
        //获取所有公开投票数

        public int GetAllVotesCount()
        {
            // Public votes are the enabled votes not created by the current member. The orderby
            // has no effect on the count.
            var v = from av
                             in m_DataContext.Votes
                         where av.UserId != ApiHelperInstance.GetCurrentUserId()
                               && av.IsEnable == true
                         orderby av.StartDateTime descending
                         select av;
            // Loads every matching row to count it.
            return v.ToList().Count;
        }

        /// <summary>
        /// 获取所有公开投票
        /// </summary>
        /// <returns></returns>

        public List<LorveRel.Application.Vote.Vote> GetAllVotes(int beginId, int pageSize)
        {

            var v = from av
                             in m_DataContext.Votes
                         where av.UserId != ApiHelperInstance.GetCurrentUserId()
                               &&av.IsEnable==true
                         orderby av.StartDateTime descending
                         select av;
            // Skip and Take are part of the query, so paging runs in the database in
            // newest-start-first order.
            return v.Skip(beginId).Take(pageSize).ToList();
        }

        #endregion

        #region 投票增删改

        /// <summary>
        /// 添加投票
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="title"></param>
        /// <param name="des"></param>
        /// <param name="maxCount"></param>
        /// <param name="endDateTime"></param>
        /// <returns></returns>
        public int AddVote(string userId, string title, string des, int maxCount, DateTime endDateTime)
        {
            // A new vote starts now, begins with VotedCount 0 and is enabled.
            LorveRel.Application.Vote.Vote vote = new LorveRel.Application.Vote.Vote
            {
                UserId = userId,
                Title = title,
                Description = des,
                MaxCount = maxCount,
                StartDateTime = DateTime.Now,
                EndDateTime = endDateTime,
                VotedCount = 0,
                IsEnable = true
            };
            m_DataContext.Votes.InsertOnSubmit(vote);
            // Submitting first lets the database assign VoteId, which AddVoteTrack and the return
            // value depend on.
            m_DataContext.SubmitChanges();
            AddVoteTrack(vote.VoteId, 0); //向动态添加一条记录
            return vote.VoteId;
        }

        /// <summary>
        /// 为投票添加选项
        /// </summary>
        /// <param name="voteId"></param>
        /// <param name="itemContent"></param>
        public void AddItemForVote(int voteId, string itemContent)
        {
            // Options start at a count of zero. VoteId is stored as given.
            Item newItem = new Item
            {
                VoteId = voteId,
                ItemContent = itemContent,
                ItemVotedCount = 0
            };



            m_DataContext.Items.InsertOnSubmit(newItem);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 通过id获取投票
        /// </summary>
        /// <param name="voteId"></param>
        /// <returns></returns>
        public Vote GetVoteInfoByVoteId(int voteId)
        {
            var query = from v
                            in m_DataContext.Votes
                        where v.VoteId == voteId
                        select v;
            // SingleOrDefault throws when several rows match and gives null when none match. The
            // Count call runs a second query. Disabled votes are returned as well.
            var Vote = query.SingleOrDefault();
            if (query.Count() > 0)
            {
                return Vote;
            }
            else
                return null;
        }

        /// <summary>
        /// 通过选项id获取选项
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public Item GetItemInfoByItemId(int itemId)
        {
            var query = from i 
                            in m_DataContext.Items
                        where i.ItemId == itemId
                        select i;

            // Same lookup pattern as GetVoteInfoByVoteId: this throws on several matches and gives
            // null when none match.
            var Item = query.SingleOrDefault();
            if (query.Count() > 0)
            {
                return Item;
            }
            else
                return null;
        }

        /// <summary>
        /// 删除投票
        /// </summary>
        /// <param name="voteId"></param>
        public void DeleteVoteByVoteId(int voteId)
        {
            var query = from v
                            in m_DataContext.Votes
                        where v.VoteId == voteId
                        select v;
            // An unknown id gives null here, and the next line then throws without saving
            // anything.
            Vote vdelete = query.SingleOrDefault();

            // Soft delete: the row, its items, ballots and messages stay in the database, and the
            // IsEnable filters hide the vote from the lists.
            vdelete.IsEnable = false;

            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 获得投票选项
        /// </summary>
        /// <param name="voteId"></param>
        /// <returns></returns>
        public IEnumerable<Item> GetItemsByVoteId(int voteId)
        {
            // Returns a deferred query that runs against this instance's context only when it is
            // enumerated.
            return from i
                    in m_DataContext.Items
                   where i.VoteId == voteId
                   select i;
        }

        #endregion

        #region 投票

        /// <summary>
        /// 用户投票
        /// </summary>
        /// <param name="itemId"></param>
        public void UserVote(int itemId)
        {
            // The ballot is stored for the current member as given. IsVoted, MaxCount and
            // EndDateTime are not consulted here.
            User_Vote uv = new User_Vote
            {
                UserId = ApiHelperInstance.GetCurrentUserId(),
                ItemId = itemId,
                VoteDateTime = DateTime.Now
            };

            // An unknown item id gives null, and the increment then throws before the ballot is
            // queued.
            Item i = GetItemInfoByItemId(itemId);
            i.ItemVotedCount = i.ItemVotedCount + 1;

            m_DataContext.User_Votes.InsertOnSubmit(uv);
            // One SubmitChanges saves both the new ballot and the item's raised count.
            m_DataContext.SubmitChanges();

            
        }

        /// <summary>
        /// 投票数加1
        /// </summary>
        public void AddVoteCount(int voteId)
        {
            var query = from v
                            in m_DataContext.Votes
                        where v.VoteId == voteId
                        select v;
            // An unknown vote id gives null, and the increment throws. This is a separate save
            // from UserVote's.
            Vote v1 = query.SingleOrDefault();
            v1.VotedCount = v1.VotedCount + 1;

            m_DataContext.SubmitChanges();
        }

        #endregion

        /// <summary>
        /// 获取所有参与投票的人
        /// </summary>
        /// <returns></returns>
        public List<VoteUserData> GetPeopleInVote(int voteId)
        {
            // The member's full name cannot be translated to SQL. It is fetched from
            // ApiHelperInstance once per ballot row as the results are read.
            IEnumerable<VoteUserData> voters = from uv
                              in m_DataContext.User_Votes
                          where uv.Item.VoteId == voteId
                          select new VoteUserData
                          {
                              // Reading Value throws if a ballot's VoteDateTime is null.
                              VoteDateTime = uv.VoteDateTime.Value,
                              FullName = ApiHelperInstance.GetUserDataById(uv.UserId).FullName,
                              UserId = uv.UserId
                          };

            // Distinct runs in memory and keeps the first row that VoteUserDataComparer matches,
            // in database order. The surviving rows are then sorted latest first.
            return voters.Distinct<VoteUserData>(new VoteUserDataComparer()).OrderByDescending(vd => vd.VoteDateTime).ToList<VoteUserData>();
        }

        /// <summary>
        /// 获取单个用户的投票选择返回内容
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="voteId"></param>
        /// <returns></returns>
        public List<User_Vote> GetPeopleVoteItemByUserId(string userId, int voteId)
        {
            var v = from uv
                        in m_DataContext.User_Votes
                    where uv.Item.VoteId == voteId && uv.UserId == userId
                    select uv;

            // Returns one row for each item the member chose in this vote.
            return v.ToList<User_Vote>();
        }

        #region 留言

        /// <summary>
        /// 发送留言
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="content"></param>
        public void SendMessage(string userId, string content,int voteid)
        {
            // Starts a new top-level message thread for the vote.
            VoteMessage vm = new VoteMessage
            {
                UserId = userId,
                MessageContent = content,
                CreateDateTime = DateTime.Now,
                VoteId=voteid
            };

            m_DataContext.VoteMessages.InsertOnSubmit(vm);
            m_DataContext.SubmitChanges();
            // MessageId is assigned by the database on the first submit. Setting ParentId to the
            // message's own id marks it as a topic, which GetVoteTopicMessage relies on, so a
            // second submit is needed.
            vm.ParentId = vm.MessageId;
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// A reply stores the topic's MessageId as its ParentId, so GetVoteReplyMessageByParentId
        /// can find it.
        /// </summary>
        public void ReplyMessage(string userId, string content, int voteid, int parentId)
        {
            VoteMessage vm = new VoteMessage
            {
                UserId = userId,
                ParentId = parentId,
                MessageContent = content,
                CreateDateTime = DateTime.Now,
                VoteId = voteid
            };

            m_DataContext.VoteMessages.InsertOnSubmit(vm);
            m_DataContext.SubmitChanges();
        }

        public IEnumerable<VoteMessage> GetVoteTopicMessage(int voteid)
        {
            // Topics are messages whose ParentId equals their own MessageId, newest first.
            return (from vm
                        in m_DataContext.VoteMessages
                    where vm.MessageId == vm.ParentId && vm.VoteId == voteid
                    orderby vm.CreateDateTime descending
                    select vm);
        }

        public IEnumerable<VoteMessage> GetVoteReplyMessageByParentId(int voteid, int parentid)
        {
            // Replies to one topic, oldest first. The topic itself is excluded because its
            // MessageId equals its ParentId.
            return (from vm
                        in m_DataContext.VoteMessages
                    where vm.ParentId == parentid && vm.VoteId == voteid && vm.MessageId != vm.ParentId
                    orderby vm.CreateDateTime
                    select vm);
        }

        /// <summary>
        /// 删除一个投票的所有留言
        /// </summary>
        /// <param name="voteid"></param>
        /// <param name="parentid"></param>
        public void DeleteVoteTopicMessageAndReplys(int voteid, int parentid)
        {
            // Because a topic's ParentId is its own id, this matches the topic and all its
            // replies. For topic 7 with replies 8 and 9, all three rows are deleted in one
            // SubmitChanges.
            var query = (from vm
                            in m_DataContext.VoteMessages
                        where vm.ParentId == parentid && vm.VoteId == voteid
                        select vm);

            foreach (VoteMessage vm in query)
            {
                m_DataContext.VoteMessages.DeleteOnSubmit(vm);
            }

            m_DataContext.SubmitChanges();
        }

        #endregion
    }
}

/*
 * Holds the club feature's rules: creating and editing clubs, membership rows with a numeric
 * member type, recent-visitor tracking, keyword search with paging, and discussion threads stored
 * as Post rows. Every query and save goes through m_DataContext, which returns the shared
 * LorveRelDataContext.Instance. Entities loaded, changed, inserted or deleted by one method are
 * therefore tracked by the same context, and the next SubmitChanges writes them all. A topic is a
 * Post whose ParentId equals its own PostId, and its replies carry the topic's PostId as ParentId.
 * SendMessage creates topics and ReplyMessage adds replies. Member types compare by number:
 * filters of "<= 3" mean joined members, 1 and 2 are the manager levels, and type 6 stays outside
 * those filters until PermitClubMemberByUserIdAndClubId sets it to 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveRel.Data;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
using LorveRel.SystemApps;
using LorveRel.Api;

namespace LorveRel.BusinessRules
{
	/// <summary>
	/// Callers reach this class only through Instance, because the constructor is private. It keeps
	/// no per-call state of its own: the current user comes from UserRules on each call, and entity
	/// state lives in the shared data context.
	/// </summary>
	public class ClubRules
	{
        /// <summary>
        /// These ids are compared as numbers throughout the class. "&lt;= m_3LevelMemberTypeId"
        /// selects joined members (1, 2, 3). "&lt; m_3LevelMemberTypeId" and "&lt;=
        /// m_2LevelMemberTypeId" select types 1 and 2. Because m_4LevelMemberTypeId is 6, not 4,
        /// those rows fall outside every "&lt;= 3" filter, so changing any value here shifts those
        /// ranges.
        /// </summary>
        public const int m_1LevelMemberTypeId = 1;
        public const int m_2LevelMemberTypeId = 2;
        public const int m_3LevelMemberTypeId = 3;
        public const int m_4LevelMemberTypeId = 6;
        /// <summary>
        /// Set on the first read of Instance and returned unchanged on every later read.
        /// </summary>
        private static ClubRules m_instance;
        public static ClubRules Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new ClubRules();
                }
                return m_instance;
            }
        }
        /// <summary>
        /// 增加帖子的浏览数
        /// </summary>
        /// <param name="postId"></param>
        /// <returns></returns>
        public void AddClubPostPageView(int postId)
        {
            // Loads the post as a tracked entity, so the counter change below is recorded by the
            // data context and written by SubmitChanges.
            Post p = (from tpl in m_DataContext.Posts
                      where tpl.PostId == postId
                      select tpl).SingleOrDefault();
            // Viewed is nullable, and a null counter starts at 1 instead of adding to null. For
            // example, null becomes 1 and 7 becomes 8.
            if (p.Viewed == null)
            {
                p.Viewed = 1;
            }
            else
            {
                p.Viewed = p.Viewed.Value + 1;
            }
            m_DataContext.SubmitChanges();
        }
        /// <summary>
        /// Each method in the class reads the context through this property. Because it returns the
        /// single LorveRelDataContext.Instance, work pending from an earlier call, such as a
        /// DeleteOnSubmit, is also written by the next SubmitChanges anywhere in the class.
        /// </summary>
        public LorveRelDataContext m_DataContext
        {
            get
            {
                return LorveRelDataContext.Instance;
            }
        }
        /// <summary>
        /// 获取用户的俱乐部置顶帖
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public List<Post> GetCurrentUserClubTopics(int clubId)
        {
            // Keeps only topic rows (PostId == ParentId) of club post type in this club. Pinned
            // topics come first, because IsTop true sorts before false when descending, then
            // topics with the latest reply. The result is capped at 15.
            var cpto = (from p in m_DataContext.Posts
                        where p.PostId == p.ParentId && p.ObjectType == (int)ObjectTypeEnum.ClubPost && p.ObjectId == clubId
                        orderby p.IsTop descending ,p.LastReplyDateTime descending
                        select p).Take(15);
           
            return cpto.ToList();
        }
        /// <summary>
        /// 获取用户的俱乐部置顶帖分页
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public int GetPagingCurrentUserClubTopicsCount(int clubId)
        {
            // Uses the same filter as GetPagingCurrentUserClubTopics, so this total matches the
            // rows that method pages through. The ordering does not change the count.
            var cpto = from p in m_DataContext.Posts
                       where p.PostId == p.ParentId && p.ObjectType == (int)ObjectTypeEnum.ClubPost && p.ObjectId == clubId
                       orderby p.IsTop descending, p.LastReplyDateTime descending
                       select p;          

            return cpto.Count();
        }
        /// <summary>
        /// 俱乐部置顶分页
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public List<Post> GetPagingCurrentUserClubTopics(int clubId,int beginId,int pageSize)
        {
            // beginId is a row offset passed to Skip, not a post id. For example, beginId 20 and
            // pageSize 10 return rows 21 to 30 in the pinned-then-latest-reply order.
            var cpto = (from p in m_DataContext.Posts
                        where p.PostId == p.ParentId && p.ObjectType == (int)ObjectTypeEnum.ClubPost && p.ObjectId == clubId 
                        orderby p.IsTop descending, p.LastReplyDateTime descending
                        select p).Skip(beginId).Take(pageSize);

            return cpto.ToList();

        }
        /// <summary>
        /// 设置帖子为置顶帖
        /// </summary>
        /// <param name="postId"></param>
        public void TopClubPost(string postId)
        {
            // Int32.Parse throws FormatException for text that is not a whole number, and
            // OverflowException for values outside the int range.
            int curPostId = Int32.Parse(postId);
            Post p = GetPostObjectByPostId(curPostId);
            // Toggles the flag instead of setting it: a pinned topic becomes unpinned, so two
            // calls leave the topic as it was.
            p.IsTop = !p.IsTop;
            m_DataContext.SubmitChanges();
        }
        /// <summary>
        /// 判断用户是否参加过这个俱乐部
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public bool IsClubMemberByClubId(int clubId)
        {
            // The user is whoever UserRules reports as current, not a parameter.
            string curUId = UserRules.Instance.GetCurrentUserId();
            // Only joined types (1 to 3) count, so a user whose row is pending at type 6 gets
            // false.
            var iscm = from uc in m_DataContext.ClubMembers
                       where uc.UserId == curUId && uc.ClubId == clubId && uc.ClubMemberTypeId <= m_3LevelMemberTypeId
                       select uc;
            // Count() runs as a COUNT query, and any matching row gives true.
            if (iscm.Count() > 0)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// 获取当前俱乐部中的用户
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public IEnumerable<ClubMember> GetCurrentUserInfo(int clubId)
        {
            // Returns a deferred query, so rows are fetched when the caller enumerates them. Any
            // member type matches here, including pending type 6.
            string curUId = UserRules.Instance.GetCurrentUserId();
            return from uc in m_DataContext.ClubMembers
                   where uc.UserId == curUId && uc.ClubId == clubId
                   select uc;
        }
        /// <summary>
        /// 根据俱乐部ID和用户ID获取俱乐部的角色
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool GetIsAdminOfClubByUserIdAndClubId(int clubId, string userId)
        {
            int isadmin = 0;
            // "< m_3LevelMemberTypeId" keeps types 1 and 2 only. All such rows for the club are
            // loaded and their user ids compared in memory. For example, a user holding type 3 in
            // this club gets false.
            var iscm = from cm in m_DataContext.ClubMembers
                       where cm.ClubId == clubId && cm.ClubMemberTypeId < m_3LevelMemberTypeId
                       select cm;
            foreach (ClubMember cm in iscm)
            {
                if (cm.UserId == userId)
                {
                    isadmin++;
                }
            }
            if (isadmin > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

            
        }
        /// <summary>
        /// 删除置顶帖
        /// </summary>
        /// <param name="postId"></param>
        public void DeletePostByPostId(string postId)
        {
            // Only the one row with this id is deleted. Other posts whose ParentId points at it
            // are not touched here, unlike DeleteSessionPostByPostId, which removes a whole
            // thread.
            int curPostId = Int32.Parse(postId);

            Post p = GetPostObjectByPostId(curPostId);

            m_DataContext.Posts.DeleteOnSubmit(p);
            m_DataContext.SubmitChanges();

        }
        /// <summary>
        /// 根据帖子的ID获取帖子对象
        /// </summary>
        /// <param name="postId"></param>
        /// <returns></returns>
        public Post GetPostObjectByPostId(int postId)
        {
            // Runs a COUNT and then a second query for the first row. When no post has the id, the
            // result is null, which ReplyMessage tests before touching the parent.
            var temp = from c in m_DataContext.Posts
                       where c.PostId == postId
                       select c;
            if (temp.Count() > 0)
            {
                return temp.First();
            }
            else
            return null;
        }

        /// <summary>
        /// 删除帖子
        /// </summary>
        /// <param name="postId"></param>
        public void DeleteSessionPostByPostId(string postId)
        {
            // Every post whose ParentId is this id is deleted. For a topic, whose ParentId is its
            // own id, that removes the topic row and all its replies in one SubmitChanges.
            int curPostId = Int32.Parse(postId);

            var plist = from tp in m_DataContext.Posts
                        where tp.ParentId == curPostId 
                        select tp;
            // Enumerating the query fetches the rows. DeleteOnSubmit only marks each one, and the
            // deletes run together at the SubmitChanges below.
            foreach (Post p in plist)
            {
                m_DataContext.Posts.DeleteOnSubmit(p);
            }
            
            m_DataContext.SubmitChanges();


        }
        /// <summary>
        /// 判断用户是否登录俱乐部，得到用户所加入的俱乐部，获取其最近的操作
        /// </summary>
        /// <returns></returns>
        public object GetCurrentUserClubPagingTopics()
        {
            int clubId;
            // Takes the first membership row found for the current user, with no ordering and no
            // type filter. For a user in several clubs, the club used is whichever row the
            // database returns first. A user with no row gets clubId 0, and the query below then
            // looks for posts with ObjectId 0.
            var cm = from cu in m_DataContext.ClubMembers
                     where cu.UserId == UserRules.Instance.GetCurrentUserId()
                     select cu;
            if (cm.Count() > 0)
            {
                clubId = cm.First().ClubId;
            }
            else
            {
                clubId = 0;
            }
            // Takes the current user's club posts in that club and groups them by thread
            // (ParentId). Each group is joined to its topic row through the key, and groups are
            // ordered by their newest CreateDateTime. Each result item bundles the strings built
            // by the helper methods below: the replies/views text, post links, short and long
            // dates, and author links from ApiHelper.
            return from tp in m_DataContext.Posts
                   where tp.UserId == UserRules.Instance.GetCurrentUserId()
                   && tp.ObjectId == clubId
                   && tp.ObjectType == (int)ObjectTypeEnum.ClubPost
                   orderby tp.CreateDateTime descending
                   group tp by tp.ParentId into g
                   join topic in m_DataContext.Posts on g.Key equals topic.PostId
                   orderby g.Max(p => p.CreateDateTime) descending
                   select new
                   {
                       // replyCount counts only the current user's own posts in that thread,
                       // because of the UserId filter above, not every reply. The fields named
                       // lastPost and lastReply all read g.First() from the same group.
                       replyCount = g.Count(),
                       topicPosts = g,
                       replyCountAndViewed = GetClubReplyCountAndViewed(topic.PostId, topic.Viewed.Value),
                       lastPost = g.First(),
                       topPost = topic,
                       postTitle = topic.Title,
                       postUrl = GetClubPostUrl(topic.PostId, topic.ObjectId),
                       shortDate = GetShortDate(topic.CreateDateTime),
                       author = topic.User.FullName,
                       authorId = topic.UserId,
                       authorUrl= ApiHelper.Instance.GetUserHomepageLink(topic.UserId),
                       lastReplyTitle = g.First().Title,
                       lastReplyUrl = GetClubPostUrl(g.First().PostId, topic.ObjectId),                           
                       lastReplyDateTime = GetLongDateTime(g.First().CreateDateTime),
                       lastReplyAuthor = g.First().User.FullName,    
                       lastReplyAuthorId=g.First().UserId,
                       lastReplyAuthorUrl= ApiHelper.Instance.GetUserHomepageLink(g.First().UserId)
                       
                   };
            

        }
        /// <summary>
        /// 得到回帖数
        /// </summary>
        /// <param name="postId"></param>
        /// <returns></returns>
        public IEnumerable<Post> GetReplyPosts(int postId)
        {
            // Returns all posts whose ParentId equals postId, newest first. For a topic id this
            // includes the topic itself, since its ParentId is its own id.
            return from tp in m_DataContext.Posts
                   where tp.ParentId == postId
                   orderby tp.CreateDateTime descending
                   select tp;
        }
        /// <summary>
        /// 得到回帖数和浏览数
        /// </summary>
        /// <param name="postId"></param>
        /// <param name="viewed"></param>
        /// <returns></returns>
        public string GetClubReplyCountAndViewed(int postId, int viewed)
        {
            // Subtracts 1 so the topic row is not counted as a reply. For example, a topic with 4
            // replies has 5 rows sharing that ParentId, and with 37 views it gives "4/37".
            return (GetReplyPosts(postId).Count() - 1) + "/" + viewed;
        }
        /// <summary>
        /// 设置浏览页地址
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public string GetClubPostUrl(int parentId, int clubId)
        {
            // Builds a site-relative detail path with both ids appended to the query string as
            // plain numbers.
            return "/club/PostDetail.aspx?parentId=" + parentId + "&clubId=" + clubId;
            
        }
        /// <summary>
        /// 得到简要的日期
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetShortDate(DateTime dt)
        {
            // Two-digit month, a dash and two-digit day, with no year, formatted with the current
            // culture's calendar.
            return dt.ToString("MM-dd");
        }
        /// <summary>
        /// 获取详细的时间
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string GetLongDateTime(DateTime dt)
        {
            // Same month-day form as GetShortDate, followed by a 24-hour hour and minute.
            return dt.ToString("MM-dd HH:mm");
        }
        /// <summary>
        /// 获取俱乐部的图片地址。
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public string GetClubLogoUrl(string clubId)
        {
            // int.Parse runs on the clubId text before the query, so non-numeric input throws
            // FormatException.
            var logoFileName = from cl in m_DataContext.Clubs
                               where cl.ClubId == int.Parse(clubId)
                               select cl.LogoFileName;
            // When no club matches, SingleOrDefault gives null, and the concatenation then yields
            // just the upload folder path.
            return "~/Upload/Club/" + logoFileName.SingleOrDefault();
        }
        /// <summary>
        /// 获取俱乐部的邀请页面地址。
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public string GetClubInvitePageUrl(string clubId)
        {
            // The clubId text is appended as given, without parsing or encoding.
            return "~/Club/Invite.aspx?clubId=" + clubId;
        }
        /// <summary>
        /// Private, so the only instance is the one created by the Instance getter.
        /// </summary>
        private ClubRules()
        {

        }

        /// <summary>
        /// Builds an in-memory two-column table for list binding, with the display text in "texts"
        /// and the type code in "values". The codes are the ClubType numbers that AddClub stores
        /// and the type filters compare against. Rows are listed in display order, not code order.
        /// </summary>
        public DataTable GetClubTypes()
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("texts", typeof(string)));
            table.Columns.Add(new DataColumn("values", typeof(string)));
            table.Rows.Add(".net俱乐部", "0");
            table.Rows.Add("IT技术俱乐部", "3");
            table.Rows.Add("学生俱乐部", "1");
            table.Rows.Add("兴趣爱好", "2");
            return table;
        }
        /// <summary>
        /// 获取成员职位的名称
        /// </summary>
        /// <param name="memberTypeId"></param>
        /// <returns></returns>
        public string GetNameByMemberTypeId(int memberTypeId)
        {
            // Maps each of the four member type constants to its display label. Any other id,
            // including the -1 from GetMemberTypeIdByUserIdAndClubId, returns an empty string.
            switch (memberTypeId)
            {
                case m_1LevelMemberTypeId:
                    return "主席";
                case m_2LevelMemberTypeId:
                    return "官员";
                case m_3LevelMemberTypeId:
                    return "成员";
                case m_4LevelMemberTypeId:
                    return "待批准成员";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 增加俱乐部。
        /// </summary>
        /// <param name="cityId"></param>
        /// <param name="clubName"></param>
        /// <param name="description"></param>
        /// <param name="logoFile"></param>
        /// <param name="addRule"></param>
        /// <param name="privacy"></param>
        /// <returns></returns>
        public int AddClub(int cityId, string clubName, string description, string logoFile, bool addRule, bool privacy,int clubType)
        {
            // Creates only the club row. No ClubMember row is added here, so the club has no
            // members until AddClubMember is called for it.
            Club club = new Club();
            club.CityId = cityId;
            club.ClubName = clubName;
            club.Description = description;
            club.LogoFileName = logoFile;
            club.AddRule = addRule;
            club.PrivacyType = privacy;
            club.ClubType = clubType;

            // CreateDate is the server's local time, and it orders the search and list results
            // newest first.
            club.CreateDate = DateTime.Now;
            m_DataContext.Clubs.InsertOnSubmit(club);
            // SubmitChanges writes the generated identity back into club.ClubId, which is why the
            // id can be returned after the save.
            m_DataContext.SubmitChanges();
            //得到当前插入的ID号。
            return club.ClubId;
        }

        /// <summary>
        /// 添加俱乐部成员
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="userId"></param>
        /// <param name="joinDate"></param>
        /// <param name="memberTypeId"></param>
        public void AddClubMember(int clubId, string userId, DateTime joinDate, int memberTypeId)
        {
            // A new membership starts with VisitTimes at 0. The type passed in decides whether the
            // user counts as joined (1 to 3) or pending (6).
            ClubMember cm = new ClubMember();
            cm.ClubId = clubId;
            cm.UserId = userId;
            cm.JoinDateTime = joinDate;
            cm.ClubMemberTypeId = memberTypeId;
            cm.VisitTimes = 0;

            m_DataContext.ClubMembers.InsertOnSubmit(cm);
            // The row is saved before the track entry below, which reads the club name through the
            // cm.Club association.
            m_DataContext.SubmitChanges();
            // Only joined types 1 to 3 append a track entry. A pending type 6 join records none
            // here, and PermitClubMemberByUserIdAndClubId appends one when the member is approved.
            if (memberTypeId <= m_3LevelMemberTypeId)
            {
                ApiHelper.Instance.AppendTodayTrack(userId,typeof(ClubApplication),0,new string[] { clubId.ToString(),cm.Club.ClubName});
            }
        }
        /// <summary>
        /// 根据俱乐部的ID获取俱乐部的信息。
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public Club GetClubByClubId(int clubId)
        {
            // -1 is treated as "no club" and returns null without querying.
            if (clubId == -1)
                return null;
            return (from club in m_DataContext.Clubs
                    where club.ClubId == clubId
                    select club).SingleOrDefault();
        }
        /// <summary>
        /// 根据俱乐部的ID获取俱乐部是否公开(公开为True)
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public bool GetClubIsOpenByClubId(int clubId)
        {
            // -1 returns true without querying. Otherwise the club's PrivacyType is returned,
            // where the summary defines true as open.
            if (clubId == -1)
                return true;
            return (from club in m_DataContext.Clubs
                    where club.ClubId == clubId
                    select club).SingleOrDefault().PrivacyType;
        }
        /// <summary>
        /// 根据俱乐部的ID获取俱乐部的总人数
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public int GetClubMemberAmountByClubId(int clubId)
        {
            // Counts every membership row, pending type 6 included. GetMemberAmountByClubId counts
            // only types 1 to 3.
            return (from cms in m_DataContext.ClubMembers
                    where cms.ClubId == clubId
                    select cms).Count();
        }
        /// <summary>
        /// 获取指定用户的俱乐部数量
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetClubListCountByUserId(string userId)
        {
            // Counts only clubs the user has joined (types 1 to 3); pending requests are left out.
            var cms = from cm in m_DataContext.ClubMembers
                      where cm.UserId == userId && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
                      select cm;
            
            return cms.Count();
           
        }
        /// <summary>
        /// 根据用户Id获取该用户的所有俱乐部
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IEnumerable<ClubMember> GetClubListByUserId(string userId,int pageIndex,int pageSize)
        {
            // pageIndex starts at 1: page 1 skips 0 rows, and page 3 with pageSize 10 skips 20.
            // Clubs are ordered by their own CreateDate, newest first, not by join date.
            var cms = from cm in m_DataContext.ClubMembers
                      where cm.UserId == userId && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
                      orderby cm.Club.CreateDate descending
                      select cm;
            return cms.Skip((pageIndex - 1) * pageSize).Take(pageSize);
        }
        /// <summary>
        /// 根据用户的ID和俱乐部类型获取好友的此类型俱乐部的数量
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetFriendClubListCountByUserIdAndType(string userId,int type)
        {

            // Uses accepted friendship rows where userId is the owning side, and takes the
            // FriendId of each.
            var fids = from f in m_DataContext.Friends
                       where f.UserId == userId && f.IsAccepted == true
                       select f.FriendId;
            // fids stays a query, so Contains is translated into an IN subquery and the ids are
            // not loaded into memory.
            var cms = from cm in m_DataContext.ClubMembers
                      where fids.Contains(cm.UserId) && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
                      select cm;
            // Joining memberships to clubs yields one row per friend membership. Three friends in
            // the same club give that club three times.
            var a = from cm in cms
                    join c in m_DataContext.Clubs
                    on cm.ClubId equals c.ClubId
                    where c.ClubType == type
                    select c;
            // Distinct collapses those repeats, so a club joined by three friends counts once.
            return a.Distinct().Count();
        }
        /// <summary>
        /// 根据用户的ID和俱乐部类型获取好友的此类型俱乐部的信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public object GetFriendClubListByUserIdAndType(string userId,int type,int pageIndex,int pageSize)
        {
            

            var fids = from f in m_DataContext.Friends
                       where f.UserId == userId && f.IsAccepted == true
                       select f.FriendId;
            var cms = from cm in m_DataContext.ClubMembers
                        where fids.Contains(cm.UserId) && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
                        select cm;
                var a = from cm in cms
                        join c in m_DataContext.Clubs
                        on cm.ClubId equals c.ClubId
                        where c.ClubType == type
                        select c;
            // Uses the same distinct club set as GetFriendClubListCountByUserIdAndType, newest
            // club first, then pages with a 1-based pageIndex. The deferred query is returned
            // typed as object.
            return a.Distinct().OrderByDescending(c => c.CreateDate).Skip((pageIndex - 1) * pageSize).Take(pageSize);
                 
        }
        /// <summary>
        /// 根据用户的ID和俱乐部类型获取此类型俱乐部的数量
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetClubListCountByUserIdAndType(string userid,int type)
        {

            // Counts the user's joined memberships whose club has the given ClubType. The two-step
            // query composes into a single SQL statement.
            var cms = from cm in m_DataContext.ClubMembers
                      where cm.UserId == userid && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
                      select cm;
            var cms2 = from cm in cms
                       where cm.Club.ClubType == type
                       select cm;
            return cms2.Count();
        }
        /// <summary>
        /// 根据用户的ID和俱乐部类型获取此类型俱乐部的信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IEnumerable<ClubMember> GetClubListByUserIdAndType(string userid,int type, int pageIndex, int pageSize)
        {
            // Uses the same filter as GetClubListCountByUserIdAndType, newest club first, paged
            // with a 1-based pageIndex.
            var cms = from cm in m_DataContext.ClubMembers
                      where cm.UserId == userid && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
                      select cm;
            var cms1 = from cm in cms
                       where cm.Club.ClubType == type
                       orderby cm.Club.CreateDate descending
                       select cm;
            return cms1.Skip((pageIndex - 1) * pageSize).Take(pageSize);
        }
        /// <summary>
        /// 根据用户的ID获取此用户所创建的俱乐部列表。
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IEnumerable<Club> GetOwnClubByUserId(string userId)
        {
            // Matches type 1 or type 2 rows, so clubs where the user holds the second level are
            // returned along with those at the first level. Results are ordered by the user's most
            // recent join first.
            var cms = from cm in m_DataContext.ClubMembers
                      where cm.UserId == userId&&(cm.ClubMemberTypeId==m_1LevelMemberTypeId||cm.ClubMemberTypeId==m_2LevelMemberTypeId)
                      select cm;
            return from cm in cms
                   join c in m_DataContext.Clubs
                   on cm.ClubId equals c.ClubId
                   orderby cm.JoinDateTime descending
                   select c;
        }
        /// <summary>
        /// 通过俱乐部的ID获取俱乐部的Head。
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public string GetClubHeadByClubId(int clubId)
        {
            // Expects exactly one type 1 row per club. SingleOrDefault throws
            // InvalidOperationException when there is more than one.
            return m_DataContext.ClubMembers.Where(cm => cm.ClubId == clubId && cm.ClubMemberTypeId == m_1LevelMemberTypeId).SingleOrDefault().User.FullName;
        }
        /// <summary>
        /// 通过俱乐部的ID更新俱乐部信息
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="cityId"></param>
        /// <param name="clubName"></param>
        /// <param name="description"></param>
        /// <param name="logoFile"></param>
        /// <param name="addRule"></param>
        /// <param name="privacy"></param>
        public void UpdateClubInfoByClubId(int clubId, int cityId, string clubName, string description, string logoFile, bool addRule, bool privacy,int clubType)
        {
            // Loads the tracked club; every field set below is written together at the
            // SubmitChanges at the end.
            Club c = (from club in m_DataContext.Clubs
                      where club.ClubId == clubId
                      select club).SingleOrDefault();
            // Sets the City association to the entity returned by UserRules, rather than assigning
            // CityId directly.
            c.City = UserRules.Instance.GetCityByCityId(cityId);
            c.ClubName = clubName;
            c.Description = description;
            // An empty logoFile keeps the stored logo name, and any other value replaces it.
            if (logoFile != "")
            {
                c.LogoFileName = logoFile;
            }
            c.AddRule = addRule;
            c.PrivacyType = privacy;
            c.ClubType = clubType;

            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 根据用户userId获取好友的俱乐部数量
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetFriendClubListCountByUserId(string userId)
        {
            // Same accepted-friends filter as the typed variant, but with no ClubType restriction.
            var fids = from f in m_DataContext.Friends
                       where f.UserId == userId && f.IsAccepted == true
                       select f.FriendId;
            var cms = from cm in m_DataContext.ClubMembers
                      where fids.Contains(cm.UserId) && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
                      select cm;
            var a = from cm in cms
                    select cm.Club;
            // Counts each distinct club once, however many friends belong to it.
            return a.Distinct().Count();
        }
        /// <summary>
        /// 根据用户的userId获取好友的俱乐部信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IEnumerable<Club> GetFriendClubListByUserId(string userId, int pageIndex, int pageSize)
        {
            var fids = from f in m_DataContext.Friends
                       where f.UserId == userId && f.IsAccepted == true
                       select f.FriendId;
            var cms = from cm in m_DataContext.ClubMembers
                      where fids.Contains(cm.UserId) && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
                      select cm;
            var a = from cm in cms
                    select cm.Club;
            // Returns the distinct club set from GetFriendClubListCountByUserId, newest club
            // first, paged with a 1-based pageIndex.
            return a.Distinct().OrderByDescending(club => club.CreateDate).Skip((pageIndex - 1) * pageSize).Take(pageSize);
        }
       /// <summary>
       /// 根据俱乐部获取俱乐部最近的访问者列表
       /// </summary>
       /// <param name="clubId"></param>
       /// <returns></returns>
        public IEnumerable<User> GetRecentVisitorListByClubId(int clubId,int amount)
        {
            // Orders visits newest first. AddVisitor trims each club to at most 20 visitor rows,
            // so the full list is at most that long.
            var ClubVisitors = from visit in m_DataContext.ClubVisitors
                               where visit.ClubId == clubId
                               orderby visit.LastVisitDateTime descending
                               select visit;
            IEnumerable<User> users = from visit in ClubVisitors
                      join user in m_DataContext.Users
                      on visit.VisitorId equals user.UserId
                      select user;
            // amount -1 means no limit. Any other value goes to Take, where 0 or a negative value
            // returns no rows.
            if (amount != -1)
            {
                return users.Take(amount);
            }
            else
                return users;
        }
        /// <summary>
        /// 根据俱乐部获取俱乐部成员列表
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public IEnumerable<User> GetMemberListByClubId(int clubId, int amount)
        {
            // Returns joined members (types 1 to 3) as User rows, newest join first, limited by
            // amount in the same way as GetRecentVisitorListByClubId.
            var cms = from cm in m_DataContext.ClubMembers
                      where cm.ClubId == clubId && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
                      orderby cm.JoinDateTime descending
                      select cm;
            IEnumerable<User> users = from cm in cms
                      join user in m_DataContext.Users
                      on cm.UserId equals user.UserId
                      select user;
            if (amount != -1)
            {
                return users.Take(amount);
            }
            else
                return users;
        }
        //获取俱乐部的俱乐部成员列表
        public IEnumerable<ClubMember> GetMemberListByClubId(int clubId, int pageIndex, int pageSize)
        {
           // This overload returns membership rows instead of users, paged with a 1-based
           // pageIndex, using the same filter and order as the amount overload.
           var cms = from cm in m_DataContext.ClubMembers
             where cm.ClubId == clubId && cm.ClubMemberTypeId <= m_3LevelMemberTypeId 
             orderby cm.JoinDateTime descending
             select cm;
           return cms.Skip((pageIndex - 1) * pageSize).Take(pageSize);
        }
        /// <summary>
        /// 获取俱乐部的俱乐部成员的人数
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public int GetMemberAmountByClubId(int clubId)
        {
            // Counts joined members only (types 1 to 3), matching the paged member list above.
            return m_DataContext.ClubMembers.Where(cm => cm.ClubId == clubId && cm.ClubMemberTypeId <= m_3LevelMemberTypeId).Count();
        }
        /// <summary>
        /// 根据俱乐部获取俱乐部的待成员列表
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public IEnumerable<User> GetToBeMemberListByClubId(int clubId, int amount)
        {
            // Returns pending rows only (type 6) as users, newest request first. amount -1 means
            // no limit.
            var cms = from cm in m_DataContext.ClubMembers
                      where cm.ClubId == clubId && cm.ClubMemberTypeId == m_4LevelMemberTypeId
                      orderby cm.JoinDateTime descending
                      select cm;
            IEnumerable<User> users = from cm in cms
                      join user in m_DataContext.Users
                      on cm.UserId equals user.UserId
                      select user;
            if (amount != -1)
            {
                return users.Take(amount);
            }
            else
                return users;
        }
        /// <summary>
        /// 根据俱乐部获取俱乐部的待成员列表
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public IEnumerable<ClubMember> GetToBeMemberListByClubId(int clubId, int pageIndex, int pageSize)
        {
            // Pending membership rows, paged with a 1-based pageIndex, newest request first.
            var cms = from cm in m_DataContext.ClubMembers
                      where cm.ClubId == clubId && cm.ClubMemberTypeId == m_4LevelMemberTypeId
                      orderby cm.JoinDateTime descending
                      select cm;
            return cms.Skip((pageIndex - 1) * pageSize).Take(pageSize);
        }
        /// <summary>
        /// 获取俱乐部的俱乐部成员的待成员人数
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public int GetToBeMemberAmountByClubId(int clubId)
        {
            // Counts pending rows only, matching the paged pending list.
            return m_DataContext.ClubMembers.Where(cm => cm.ClubId == clubId && cm.ClubMemberTypeId == m_4LevelMemberTypeId).Count();
        }
        /// <summary>
        /// 单击俱乐部时，添加俱乐部访问者
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="clubId"></param>
        public void AddVisitor(string userId, int clubId)
        {
            // Keeps one row per user and club: an existing row gets its time refreshed, and
            // otherwise a new row is inserted.
            ClubVisitor cv = (from v in m_DataContext.ClubVisitors
                              where v.VisitorId == userId && v.ClubId == clubId
                              select v).SingleOrDefault();
            if (cv != null)
            {
                cv.LastVisitDateTime = DateTime.Now;
            }
            else
            {
                cv = new ClubVisitor();

                cv.VisitorId = userId;
                cv.ClubId = clubId;
                cv.LastVisitDateTime = DateTime.Now;

                m_DataContext.ClubVisitors.InsertOnSubmit(cv);
            }
            // Saves before counting, so a newly inserted visitor is included in the count below.
            m_DataContext.SubmitChanges();

            // Orders oldest first, so First() is the visit that has gone longest without a
            // refresh.
            var cvs = from v in m_DataContext.ClubVisitors
                      where v.ClubId == clubId
                      orderby v.LastVisitDateTime
                      select v;
            // When there are more than 20 rows, the single oldest is removed. For example, 21 rows
            // drop to 20, and each call removes at most one row.
            if (cvs.Count() > 20)
            {
                m_DataContext.ClubVisitors.DeleteOnSubmit(cvs.First());
                m_DataContext.SubmitChanges();
            }
        }
        /// <summary>
        /// 根据关键词获取相应的俱乐部
        /// </summary>
        /// <param name="key"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<Club> SearchClubByKeyAndType(string key, int type,int pageIndex, int pageSize)
        {

            // type -1 means any club type; any other value must equal ClubType.
            if (type != -1)
            {
               // Contains on the name is translated into a LIKE match. Newest clubs come first,
               // and member count only orders clubs that share the same CreateDate. Paging uses a
               // 1-based pageIndex.
               return  (from c in m_DataContext.Clubs
                        where c.ClubName.Contains(key) && c.ClubType == type
                        orderby c.CreateDate descending, c.ClubMembers.Count descending
                        select c).Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
            }
            else
            {
                return (from c in m_DataContext.Clubs
                        where c.ClubName.Contains(key)
                        orderby c.CreateDate descending, c.ClubMembers.Count descending
                        select c).Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
            }
        }

        /// <summary>
        /// Applies the same name and type filters as SearchClubByKeyAndType, so a page count
        /// derived from this total matches those pages.
        /// </summary>
        public int GetSearchClubCountByKeyAndType(string key, int type)
        {


            if (type != -1)
            {
                return (from c in m_DataContext.Clubs
                        where c.ClubName.Contains(key) && c.ClubType == type
                        select c).Count();
            }
            else
            {
                return (from c in m_DataContext.Clubs
                        where c.ClubName.Contains(key)
                        select c).Count();
            }
        }
        /// <summary>
        /// 根据关键词获取相应的俱乐部
        /// </summary>
        /// <param name="key"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<Club> SearchClubByKeyAndTypeAndCity(string key, int type, int city, int pageIndex, int pageSize)
        {
            
            // Same as SearchClubByKeyAndType, with an added exact CityId match. type -1 again
            // means any type.
            if (type != -1)
            {
                return (from c in m_DataContext.Clubs
                        where c.ClubName.Contains(key) && c.ClubType == type && c.CityId == city
                        orderby c.CreateDate descending, c.ClubMembers.Count descending
                        select c).Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
            }
            else
            {
                return (from c in m_DataContext.Clubs
                        where c.ClubName.Contains(key) && c.CityId == city
                        orderby c.CreateDate descending, c.ClubMembers.Count descending
                        select c).Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
            }
        }

        /// <summary>
        /// Count counterpart of SearchClubByKeyAndTypeAndCity, using identical filters.
        /// </summary>
        public int GetSearchClubCountByKeyAndTypeAndCity(string key, int type, int city)
        {


            if (type != -1)
            {
                return (from c in m_DataContext.Clubs
                        where c.ClubName.Contains(key) && c.ClubType == type && c.CityId == city
                        select c).Count();
            }
            else
            {
                return (from c in m_DataContext.Clubs
                        where c.ClubName.Contains(key) && c.CityId == city
                        select c).Count();
            }
        }
        /// <summary>
        /// 根据俱乐部ID和用户ID获取用户的职位
        /// </summary>
        /// <param name="clubid"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public string GetRoleByClubIdAndUserId(int clubid,string userid)
        {

            // Finds the user's single membership row in the club and turns its type into a label.
            // A pending type 6 row gets its own label here.
            return GetNameByMemberTypeId(m_DataContext.ClubMembers.Where(cm => cm.ClubId == clubid && cm.UserId == userid).SingleOrDefault().ClubMemberTypeId);
        }
        /// <summary>
        /// 获取当前俱乐部中的所有管理员
        /// </summary>
        /// <param name="clubId"></param>
        /// <returns></returns>
        public List<ClubMember> GetManagerByClubId(int clubId)
        {
            // Returns types 1 and 2, loaded immediately into a list rather than left as a deferred
            // query.
            return m_DataContext.ClubMembers.Where(cm => cm.ClubId == clubId && cm.ClubMemberTypeId <= m_2LevelMemberTypeId).ToList();
        }

        /// <summary>
        /// 通过俱乐部ID和用户ID来判断是否是俱乐部的创建者
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool GetIsHeadOfClubByUserIdAndClubId(int clubId, string userId)
        {
            // Loads the club's single type 1 row and compares its user id with the one given.
            ClubMember cm = m_DataContext.ClubMembers.Where(cms => cms.ClubId == clubId && cms.ClubMemberTypeId == m_1LevelMemberTypeId).SingleOrDefault();
            if (cm.UserId == userId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通过俱乐部ID和用户ID来判断是否是普通成员
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool GetIsNormalMemberByUserIdAndClubId(int clubId, string userId)
        {
            // True only for type 3, so types 1, 2 and pending 6 all return false.
            var normalMembers = from uc in m_DataContext.ClubMembers
                      where uc.UserId == userId && uc.ClubId == clubId && uc.ClubMemberTypeId == m_3LevelMemberTypeId
                      select uc;
            if (normalMembers.Count() > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通过俱乐部ID和用户ID获取用户在俱乐部中的角色
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public int GetMemberTypeIdByUserIdAndClubId(int clubId, string userId)
        {
            // Returns the raw type id, or -1 when the user has no row in the club. Callers can
            // compare the result with the member type constants.
            ClubMember cm = m_DataContext.ClubMembers.Where(cms => cms.ClubId == clubId && cms.UserId == userId).SingleOrDefault();
            if (cm != null)
            {
                return cm.ClubMemberTypeId;
            }
            return -1;
        }
        /// <summary>
        /// 批准俱乐部成员
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="clubId"></param>
        public void PermitClubMemberByUserIdAndClubId(string[] userId, int clubId)
        {
            // Each listed user's row is set to type 3 through the ClubMemberType association,
            // whatever its current type, and a track entry is appended for each user. The type
            // changes are written together by the SubmitChanges after the loop.
            for(int i=0;i<userId.Length;i++)
            {
                ClubMember cm = m_DataContext.ClubMembers.Where(p => p.ClubId == clubId && p.UserId == userId[i]).SingleOrDefault();
                cm.ClubMemberType = m_DataContext.ClubMemberTypes.Single(p => p.ClubMemberTypeId == m_3LevelMemberTypeId);
                ApiHelper.Instance.AppendTodayTrack(userId[i], typeof(ClubApplication),0,new string[]{clubId.ToString(),cm.Club.ClubName});
            }
            m_DataContext.SubmitChanges();
        }
        /// <summary>
        /// 提拔俱乐部成员
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="clubId"></param>
        public void UpgradeClubMemberByUserIdAndClubId(string[] userId, int clubId)
        {
            // Only rows currently at type 3 move to type 2. Other users in the array keep their
            // type, and all changes are saved at once after the loop.
            for (int i = 0; i < userId.Length; i++)
            {
                ClubMember cm = m_DataContext.ClubMembers.Where(p => p.ClubId == clubId && p.UserId == userId[i]).SingleOrDefault();
                if (cm.ClubMemberTypeId == m_3LevelMemberTypeId)
                {
                    cm.ClubMemberType = m_DataContext.ClubMemberTypes.Single(p => p.ClubMemberTypeId == m_2LevelMemberTypeId);
                }
            }
            m_DataContext.SubmitChanges();
        }
        /// <summary>
        /// 取消俱乐部官员的职位
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="clubId"></param>
        public void DegradeClubMemberByUserIdAndClubId(string[] userId, int clubId)
        {
            // Only rows currently at type 2 drop to type 3; other types are left unchanged.
            for (int i = 0; i < userId.Length; i++)
            {
                ClubMember cm = m_DataContext.ClubMembers.Where(p => p.ClubId == clubId && p.UserId == userId[i]).SingleOrDefault();
                if (cm.ClubMemberTypeId == m_2LevelMemberTypeId)
                {
                    cm.ClubMemberType = m_DataContext.ClubMemberTypes.Single(p => p.ClubMemberTypeId == m_3LevelMemberTypeId);
                }
            }
            m_DataContext.SubmitChanges();
        }
        /// <summary>
        /// 开除俱乐部成员
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="clubId"></param>
        public void KickOutMemberByUserIdAndClubId(string[] userId, int clubId)
        {
            // Only rows at type 2 or 3 are deleted. Type 1 and pending type 6 rows in the array
            // are kept.
            for (int i = 0; i < userId.Length; i++)
            {
                ClubMember cm = m_DataContext.ClubMembers.Where(p => p.ClubId == clubId && p.UserId == userId[i]).SingleOrDefault();
                if (cm.ClubMemberTypeId == m_2LevelMemberTypeId || cm.ClubMemberTypeId == m_3LevelMemberTypeId)
                {
                    m_DataContext.ClubMembers.DeleteOnSubmit(cm);
                }
            }
            m_DataContext.SubmitChanges();
        }
        /// <summary>
        /// 退出俱乐部
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="clubId"></param>
        public void QuitClubByUserIdAndClubId(string userId, int clubId)
        {
            // Deletes the user's membership row whatever its type, type 1 included.
            ClubMember cm = m_DataContext.ClubMembers.Where(p => p.ClubId == clubId && p.UserId == userId).SingleOrDefault();
            m_DataContext.ClubMembers.DeleteOnSubmit(cm);
            m_DataContext.SubmitChanges();
        }



        //获取讨论议题
        public IEnumerable<Post> GetClubTopicMessage(int clubId)
        {
            // Returns all topics in the club, newest first. Unlike GetCurrentUserClubTopics, it
            // does not put pinned topics first and has no cap.
            return from p in m_DataContext.Posts
                   where p.PostId == p.ParentId && p.ObjectType == (int)ObjectTypeEnum.ClubPost && p.ObjectId == clubId
                   orderby p.CreateDateTime descending
                   select p;
        }
        /// <summary>
        /// 根据俱乐部的ID和帖子的父ID号获取对应的帖子。
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public IEnumerable<Post> GetClubPostGroupsByParentId(int clubId,int parentId)
        {
            // Returns the thread's topic and replies in the club, oldest first, so the topic comes
            // first whenever it is the earliest row.
            return from p in m_DataContext.Posts
                   where p.ParentId == parentId && p.ObjectType == (int)ObjectTypeEnum.ClubPost && p.ObjectId == clubId
                   orderby p.CreateDateTime ascending
                   select p;
        }
        /// <summary>
        /// 根据俱乐部的ID和帖子的父ID号获取对应的帖子分页。
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public int GetClubPostGroupsByParentIdCount(int clubId, int parentId)
        {
            // Count counterpart of GetClubPostGroupsByParentId; the ordering does not affect the
            // total.
            var cpgs = from p in m_DataContext.Posts
                       where p.ParentId == parentId && p.ObjectType == (int)ObjectTypeEnum.ClubPost && p.ObjectId == clubId
                     orderby p.CreateDateTime ascending
                     select p;
            return cpgs.Count();
        }
        /// <summary>
        /// 根据帖子的ID号删除帖子记录。
        /// </summary>
        /// <param name="postId"></param>
        public void DeleteClubPostByPostId(int postId)
        {
            // Deletes the single post with this id; replies that point at it are left in place.
            var dcp = from p in m_DataContext.Posts
                      where p.PostId == postId
                      select p;
            m_DataContext.Posts.DeleteOnSubmit(dcp.SingleOrDefault());
            m_DataContext.SubmitChanges();
        }
        /// <summary>
        /// 删除相应的讨论议题和其中的回帖。
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="parentId"></param>
        public void DeleteClubTopicMessageAndReplys(int clubId,int parentId)
        {
            // Deletes the topic and every reply sharing this ParentId, limited to this club, in
            // one SubmitChanges.
            var dc = from p in m_DataContext.Posts
                      where p.ParentId == parentId && p.ObjectType == (int)ObjectTypeEnum.ClubPost && p.ObjectId == clubId
                      select p;
            foreach(Post p in dc)
            {
                m_DataContext.Posts.DeleteOnSubmit(p);
            }
            
            m_DataContext.SubmitChanges();
        }
        /// <summary>
        /// 在相应的讨论议题中发表留言。
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="content"></param>
        /// <param name="clubId"></param>
        /// <param name="parentId"></param>
        public void ReplyMessage(string userId, string content, int clubId, int parentId)
        {
            // A reply sets ParentId to the topic's id and leaves Title and Viewed unset. The topic
            // itself is not changed except for the reply time below.
            Post p = new Post();
            p.UserId = userId;
            p.ParentId = parentId;
            p.Content = content;
            p.CreateDateTime = DateTime.Now;
            p.IsTop = false;
            p.ObjectType = (int)ObjectTypeEnum.ClubPost;
            p.ObjectId = clubId;
            m_DataContext.Posts.InsertOnSubmit(p);

            // Updating the parent's LastReplyDateTime moves the topic up in the latest-reply
            // order. The insert and this change are written by the single SubmitChanges below.
            Post pp = GetPostObjectByPostId(parentId);
            if (pp != null)
            {
                pp.LastReplyDateTime = DateTime.Now;
            }
            m_DataContext.SubmitChanges();
        }
        /// <summary>
        /// 获取俱乐部讨论议题中回复的帖子详细信息。
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public IEnumerable<Post> GetClubReplyMessageByParentId(int clubId, int parentId)
        {
            // Excludes the topic row (PostId != ParentId), leaving only replies, oldest first.
            // Here & acts as a logical AND inside the query.
            return from tp in m_DataContext.Posts
                   where tp.ParentId == parentId && tp.ObjectType == (int)ObjectTypeEnum.ClubPost && tp.ObjectId == clubId &tp.PostId !=tp.ParentId
                   orderby tp.CreateDateTime ascending
                   select tp;
        }
        /// <summary>
        /// 发送系统消息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="clubId"></param>
        public Post SendMessage(string userId, string title, string content, int clubId)
        {
            // Creates a new topic, starting Viewed at 1 and LastReplyDateTime at creation time, so
            // it sorts among recently active topics right away.
            Post p = new Post();
            p.UserId = userId;
            p.Content = content;
            p.CreateDateTime = DateTime.Now;
            p.IsTop = false;
            p.ObjectType = (int)ObjectTypeEnum.ClubPost;
            p.ObjectId = clubId;
            p.Title = title;
            p.Viewed = 1;
            p.LastReplyDateTime = DateTime.Now;
            m_DataContext.Posts.InsertOnSubmit(p);
            // The first save makes the database generate PostId, which the next step needs.
            m_DataContext.SubmitChanges();

            // The second save sets ParentId to the post's own id, the marker every topic query
            // filters on. Between the two saves, the row exists without that marker.
            p.ParentId = p.PostId;
            m_DataContext.SubmitChanges();

            return p;
        }
	}
}

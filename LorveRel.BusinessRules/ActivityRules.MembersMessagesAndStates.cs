/*
 * Implements the activity rules for membership checks, message boards and state handling, all
 * through one shared data context. Board posts are tied to an activity by ObjectType
 * ActivityContainer and ObjectId. A post whose ParentId equals its own PostId is a topic, and
 * replies carry that topic's PostId as ParentId. SendMessage creates topics, ReplyMessage adds
 * replies, and the Get and Delete methods read or remove them by the same keys. State numbers are
 * turned into display text, recomputed from sign-up status and the current time, and feedback
 * questions and answers are split on a "#####" separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LorveRel.Data;
using System.Web;

namespace LorveRel.BusinessRules
{
    public partial class ActivityRules
    {
        /// <summary>
        /// Every method uses this same LorveRelDataContext.Instance, so any SubmitChanges call
        /// saves all changes pending in that shared context, not only the ones its own method made.
        /// </summary>
        public LorveRelDataContext _dataContext { get { return LorveRelDataContext.Instance; } }

        private string GetAcitivityPostsCount(int activityId)
        {
            // Counts topics and replies alike, because only the activity link is filtered, and
            // returns the total as a string.
            var result = _dataContext.Posts.Where(ap => ap.ObjectId == activityId && ap.ObjectType == (int)PostType.ActivityContainer);

            return result.Count().ToString();
        }

        /// <summary>
        /// 获取活动真正参加人数
        /// </summary>
        public string GetActivityPeopleLimit(int activityId, int signUpLimit)
        {
            // Builds a "joined/limit" string, for example 12 joined users and a limit of 30 give
            // "12/30".
            return GetJoinedUserNum(activityId).ToString() + "/" + signUpLimit.ToString();
        }

        public IEnumerable<Activity> GetCurrentUserClubPagingActivity(int pageNum)
        {
            int pageSize = 20;
            // The user id is read once per query, and the query selects the clubs the current user
            // is a member of.
            var qu = from cu in _dataContext.ClubMembers where cu.UserId == UserRules.Instance.GetCurrentUserId() select cu.Club;
            // Only the first club found is used, and a user with no club membership gets clubId 0.
            var clubId = qu.Select(c => c.ClubId).FirstOrDefault();
            IEnumerable<Activity> activities = from a in _dataContext.Activities where a.ClubId == clubId select a;


            // pageNum is zero-based with a fixed page size of 20, so pageNum 2 skips 40 activities
            // and returns the 41st through 60th.
            return activities.Skip(pageNum * pageSize).Take(pageSize).ToList();
        }

        public bool IsUserJoinedActivity(int activityId, string userId)
        {
            // A membership row of type "candidate" does not count as joined here, while
            // IsSignedActivity below counts any row.
            var activitiesMemberList = from am in _dataContext.ActivitiesMembers
                                       where am.UserId == userId && am.ActivityId == activityId && am.ActivitiesMemberType != "candidate"
                                       select am;
            if (activitiesMemberList.Count() > 0)
            {
                return true;
            }
            else
                return false;
        }

        public bool IsSignedActivity(string userId, int activityId)
        {
            var activitiesMemberList = from am in _dataContext.ActivitiesMembers
                                       where am.UserId == userId && am.ActivityId == activityId
                                       select am;
            if (activitiesMemberList.Count() > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 发消息
        /// </summary>
        public void SendMessage(string userId, string content, int activityid)
        {
            Post p = new Post
                         {
                             UserId = userId,
                             Content = content,
                             CreateDateTime = DateTime.Now,
                             IsTop = false,
                             ObjectType = (int)PostType.ActivityContainer,
                             ObjectId = activityid,
                         };
            _dataContext.Posts.InsertOnSubmit(p);
            // The first submit inserts the post and gives p its PostId. The second submit stores
            // that id as ParentId, which marks the post as a topic for the queries below.
            _dataContext.SubmitChanges();
            p.ParentId = p.PostId;
            _dataContext.SubmitChanges();
        }

        public void ReplyMessage(string userId, string content, int activityid, int parentId)
        {
            // ParentId is the topic's PostId, and PostId will differ from it, which is how the
            // reply queries tell replies apart from topics.
            Post p = new Post
                         {
                             UserId = userId,
                             ParentId = parentId,
                             Content = content,
                             CreateDateTime = DateTime.Now,
                             IsTop = false,
                             ObjectType = (int)PostType.ActivityContainer,
                             ObjectId = activityid,
                         };
            _dataContext.Posts.InsertOnSubmit(p);
            _dataContext.SubmitChanges();
        }

        public IEnumerable<Post> GetActivityTopicMessage(int activityid, int beginId, int pageSize)
        {
            var topics = from p in _dataContext.Posts
                            where p.PostId == p.ParentId && p.ObjectType == (int)PostType.ActivityContainer && p.ObjectId == activityid
                            orderby p.CreateDateTime descending
                            select p;


            // beginId is an offset, not a PostId: beginId 20 with pageSize 10 returns the 21st
            // through 30th topics, newest first.
            return topics.Skip(beginId).Take(pageSize);
        }

        public int GetActivityTopicMessageCount(int activityid)
        {
            var topics = from p in _dataContext.Posts
                            where p.PostId == p.ParentId && p.ObjectType == (int)PostType.ActivityContainer && p.ObjectId == activityid
                            orderby p.CreateDateTime descending
                            select p;


            return topics.Count();
        }

        public IEnumerable<Post> GetActivityTopicMessageFor10(int activityid)
        {
            var topics = from p in _dataContext.Posts
                            where p.PostId == p.ParentId && p.ObjectType == (int)PostType.ActivityContainer && p.ObjectId == activityid
                            orderby p.CreateDateTime descending
                            select p;


            // Returns the ten newest topics, using the same filter and order as
            // GetActivityTopicMessage.
            return topics.Take(10);
        }

        public IEnumerable<Post> GetActivityReplyMessageByParentId(int activityid, int parentid)
        {
            // Excludes the topic itself through PostId != ParentId and lists its replies oldest
            // first.
            return from p in _dataContext.Posts
                   where p.ParentId == parentid && p.ObjectType == (int)PostType.ActivityContainer && p.ObjectId == activityid & p.PostId != p.ParentId
                   orderby p.CreateDateTime
                   select p;
        }

        public void DeleteActivityTopicMessageAndReplys(int activityid, int parentid)
        {
            // The ParentId match covers the topic too, since its ParentId is its own PostId, so
            // both the topic and all its replies are deleted in a single submit.
            var topicMessageAndReplys = _dataContext.Posts.Where(p => p.ParentId == parentid && p.ObjectType == (int)PostType.ActivityContainer && p.ObjectId == activityid);

            foreach (var p in topicMessageAndReplys)
            {
                _dataContext.Posts.DeleteOnSubmit(p);
            }
            _dataContext.SubmitChanges();

        }

        public string GetStateDescription(int stateNum)
        {
            // An unrecognised state number matches no case and returns this empty string.
            string description = "";
            switch (stateNum)
            {
                case activityStateSignUp:
                    description = "报名中";
                    break;
                case activityStateProceeding:
                    description = "进行中";
                    break;
                case activityStateSignUpFinished:
                    description = "已结束报名";
                    break;
                case activityStateSignUpNumExceeded:
                    description = "报名人数已满";
                    break;
                case activityStateCollectFeedback:
                    description = "填写反馈";
                    break;
                case activityStateActivityFinished:
                    description = "已结束";
                    break;

            }
            return description;
        }

        /// <summary>
        /// Takes the activity by ref and changes its State in place, then saves through the shared
        /// context. An activity that is already finished is left untouched.
        /// </summary>
        private void UpdateActivityStateAutomatic(ref Activity activity)
        {

            if (activity.State != activityStateActivityFinished)
            {
                // A full sign-up takes priority over a closed sign-up, so only one of these two
                // states is set.
                if (IsActivitySignUpNumExceeded(activity.ActivityId))
                {
                    activity.State = activityStateSignUpNumExceeded;

                }

                else if (IsActivitySignUpFinished(activity.ActivityId))
                {
                    activity.State = activityStateSignUpFinished;
                }


                // The time check runs after the sign-up checks and overrides them. A running
                // activity becomes Proceeding, and one past its EndDateTime becomes
                // CollectFeedback, whatever its sign-up status.
                if (DateTime.Now >= activity.BeginDateTime && DateTime.Now <= activity.EndDateTime)
                {
                    activity.State = activityStateProceeding;
                }
                else if (DateTime.Now > activity.EndDateTime)
                {
                    activity.State = activityStateCollectFeedback;
                }

                _dataContext.SubmitChanges();
            }
        }
        private List<string> GetCustomFeedBackQuestionList(string questions)
        {
            // A null question string gives a null list rather than an empty one.
            if (questions == null)
                return null;
            List<string> questionList = new List<string>();

            string[] divide = { "#####" };
            // Empty pieces are dropped, so "A#####B#####" yields just "A" and "B".
            string[] parts = questions.Split(divide, StringSplitOptions.RemoveEmptyEntries);
            questionList.AddRange(parts);

            return questionList;
        }

        private Dictionary<string, List<string>> GetCustomFeedBackAnswerList(Dictionary<string, string> answer)
        {
            Dictionary<string, List<string>> answerList = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, string> pair in answer)
            {
                List<string> partList = new List<string>();
                string[] divide = { "#####" };
                // Unlike the question split, empty pieces are kept here, so "yes#####" yields
                // "yes" and an empty answer.
                string[] parts = pair.Value.Split(divide, StringSplitOptions.None);
                partList.AddRange(parts);
                answerList.Add(pair.Key, partList);
            }

            return answerList;
        }

    }
}

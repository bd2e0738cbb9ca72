/*
 * Business rules for activities and their membership rows. Activity and member records are read
 * through the shared data context, membership rows are inserted, deleted or retyped, and track
 * entries are appended through ApiHelper. The member type string drives the flow. Sign-up stores
 * "candidate" when the activity needs permission and "joined" otherwise, writing a sign-up track
 * only for a direct join. UpdateUserActivityState later moves a candidate to "joined" and writes
 * that track. Each writing method queues its change and commits it with its own SubmitChanges
 * call.
 */
using System;
using System.Linq;
using System.Web;
using LorveRel.Data;
using LorveRel.SystemApps;

namespace LorveRel.BusinessRules
{
    public partial class ActivityRules
    {
        /// <summary>
        /// Numeric activity state codes, 0 through 5.
        /// </summary>
        public const int activityStateSignUp = 0;
        public const int activityStateProceeding = 1;
        public const int activityStateSignUpFinished = 2;
        public const int activityStateSignUpNumExceeded = 3;
        public const int activityStateCollectFeedback = 4;
        public const int activityStateActivityFinished = 5;

        /// <summary>
        /// The private constructor leaves this field as the only way to get an instance, so callers
        /// share it.
        /// </summary>
        public static ActivityRules Instance = new ActivityRules();

        private ActivityRules()
        {
        }

        public Activity GetActivityInfo(int activityId)
        {
            // SingleOrDefault gives null when no activity has the id and throws if more than one
            // row matches.
            return _dataContext.Activities.Where(a => a.ActivityId == activityId).SingleOrDefault();
        }

        /// <summary>
        /// Expects the activity to exist, since the lookup result is used directly.
        /// </summary>
        public bool IsActivityNeedPermit(int activityId)
        {
            return GetActivityInfo(activityId).IsNeedPermission;
        }

        /// <summary>
        /// 获取活动已参加的人数：候选人不算已参加，与 IsUserJoinedActivity 相同
        /// </summary>
        public int GetJoinedUserNum(int activityId)
        {
            // Every member type other than "candidate" is counted, so both "joined" and "promoter"
            // rows add to the total.
            return _dataContext.ActivitiesMembers.Count(am => am.ActivityId == activityId && am.ActivitiesMemberType != "candidate");
        }

        public object GetUserRecentActivities(string userID)
        {
            // The query is deferred and keeps only activities whose end time is not yet past,
            // newest start first. Each projected field calls a helper per row when the result is
            // enumerated.
            return from a in _dataContext.ActivitiesMembers
                   where a.UserId == userID
                    && a.Activity.EndDateTime >= DateTime.Now
                   orderby a.Activity.BeginDateTime descending
                   select new
                   {
                       activityId = a.ActivityId,
                       activityName = a.Activity.ActivityName,
                       activityUrl = GetAcitivityUrl(a.ActivityId),
                       activityDate = GetShortDate(a.Activity.BeginDateTime),
                       beginDateTime = GetLongDateTime(a.Activity.BeginDateTime),
                       signUpLimit = GetActivityPeopleLimit(a.ActivityId, a.Activity.SignUpLimit),
                       activityState = GetStateDescription(GetActivityState(a.ActivityId)),
                       postsCount = GetAcitivityPostsCount(a.ActivityId),
                       founder = GetActivityOrganizer(a.ActivityId),
                       founderUrl = ApiHelper.Instance.GetUserHomepageLink(GetActivityOrganizerId(a.ActivityId)),
                       currentClub = a.Activity.Club.ClubName,
                       friendName = a.User.FullName,
                       clubUrl = GetClubUrl(a.Activity.ClubId)
                   };
        }

        public void SignUpActivity(string userId,int activityId,int femaleNum,int maleNum)
        {
            var activitiesMembers = _dataContext.ActivitiesMembers.Where(am => am.UserId == userId && am.ActivityId == activityId);
            // Throws if the same user and activity pair has more than one membership row.
            var activityMember = activitiesMembers.SingleOrDefault();

            // An existing membership is left unchanged, and nothing is submitted.
            if (activityMember != null) //   already signup
            {
                
            }
            else//  new activites member
            {
                // The permission flag picks the type. With permission needed the row is
                // "candidate" and gets no track until UpdateUserActivityState sets it to "joined".
                var insertMember = new ActivitiesMember
                {
                    ActivityId = activityId,
                    ActivitiesMemberType = IsActivityNeedPermit(activityId) ? "candidate" : "joined",
                    UserId = userId,
                    JoinDateTime = DateTime.Now,
                    SingleUserSignUpFemaleNum = femaleNum,
                    SingleUserSignUpMaleNum = maleNum
                };

                _dataContext.ActivitiesMembers.InsertOnSubmit(insertMember);

                // The activity is fetched again here, and the sign-up track is written only for a
                // direct join.
                if (!Instance.GetActivityInfo(activityId).IsNeedPermission)
                {
                    AddActivitySignUpTrack(activityId, Instance.GetActivityInfo(activityId).ActivityName, userId);
                }

                _dataContext.SubmitChanges();
            }
        }

        public void QuitActivity(string userId, int activityId)
        {
            var activitiesMembers = _dataContext.ActivitiesMembers.Where(am => am.UserId == userId && am.ActivityId == activityId);
            var activityMember = activitiesMembers.SingleOrDefault();

            if (activityMember == null)
            {
                return;
            }

            //add track
            AddActivityQuitTrack(activityId, activityMember.Activity.ActivityName, userId);

            // The quit track above reads the activity name through the member row before the row
            // is queued for deletion.
            _dataContext.ActivitiesMembers.DeleteOnSubmit(activityMember);
            _dataContext.SubmitChanges();
        }

        public void InsertActivityPromoter(int activityId, string userId)
        {
            // A promoter row carries zero sign-up counts, yet GetJoinedUserNum counts it because
            // it is not a candidate.
            ActivitiesMember activitiesMember = new ActivitiesMember
            {
                ActivityId = activityId,
                UserId = userId,
                ActivitiesMemberType = "promoter",
                JoinDateTime = DateTime.Now,
                SingleUserSignUpFemaleNum = 0,
                SingleUserSignUpMaleNum = 0
            };

            _dataContext.ActivitiesMembers.InsertOnSubmit(activitiesMember);
            _dataContext.SubmitChanges();
        }

        public void AddActivityAddTrack(int activityId, string activityName)
        {
            // Track kinds are 0 for add, 1 for sign-up and 2 for quit. Only this one takes the
            // current user rather than a passed user id.
            ApiHelper.Instance.AppendTodayTrack(UserRules.Instance.GetCurrentUserId(), typeof(ActivityApplication), 0, new[] { activityId.ToString(), activityName });
        }

        public void AddActivitySignUpTrack(int activityId, string activityName, string userId)
        {
            ApiHelper.Instance.AppendTodayTrack(userId, typeof(ActivityApplication), 1, new[] { activityId.ToString(), activityName });
        }

        public void AddActivityQuitTrack(int activityId, string activityName, string userId)
        {
            ApiHelper.Instance.AppendTodayTrack(userId, typeof(ActivityApplication), 2, new[] { activityId.ToString(), activityName });
        }

        public void UpdateUserActivityState(int activityId, string userId, string state)
        {
            var activitiesMembers = _dataContext.ActivitiesMembers.Where(am=>am.UserId==userId && am.ActivityId==activityId);
            var activityMember = activitiesMembers.SingleOrDefault();

            if (activityMember == null)
            {
                return;
            }

            // The sign-up track is written only when the new state is "joined", whatever the
            // previous type was.
            if (state == "joined")
            {
                AddActivitySignUpTrack(activityId, activityMember.Activity.ActivityName, userId);
            }

            activityMember.ActivitiesMemberType = state;

            _dataContext.SubmitChanges();
        }
    }
}

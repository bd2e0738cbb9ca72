/*
 * Reads and edits activities through the shared _dataContext: it lists activities that accepted
 * friends have joined, reads and sets an activity's state, and inserts or fully overwrites an
 * activity row. Every write ends in SubmitChanges, so each public method commits its own changes
 * rather than leaving them for the caller. GetActivityState passes the loaded entity to
 * UpdateActivityStateAutomatic before returning its State, while UpdateActivityState and
 * UpdateActivity write State directly.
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
        #region Activity

        /// <summary>
        /// Returns an unexecuted LINQ query that runs only when the caller enumerates it. The join
        /// produces one row per friend-membership pair. For example, if two accepted friends joined
        /// the same activity, that activity appears twice, with a different friendName on each row.
        /// Only friendships where the given user is UserId and IsAccepted is true are followed.
        /// </summary>
        public object GetFriendsActivities(string userID)
        {
            return from friend in _dataContext.Friends
                   where friend.UserId == userID && friend.IsAccepted == true
                   join actMember in _dataContext.ActivitiesMembers on friend.FriendId equals actMember.UserId
                   orderby actMember.Activity.BeginDateTime descending
                   select new
                              {
                                  // Each helper in this projection takes the membership's
                                  // ActivityId (or ClubId), so these fields are computed once per
                                  // result row.
                                  activityId = actMember.ActivityId,
                                  activityName = actMember.Activity.ActivityName,
                                  activityUrl = GetAcitivityUrl(actMember.ActivityId),
                                  activityDate = GetShortDate(actMember.Activity.BeginDateTime),
                                  beginDateTime = GetLongDateTime(actMember.Activity.BeginDateTime),
                                  signUpLimit = GetActivityPeopleLimit(actMember.ActivityId, actMember.Activity.SignUpLimit),
                                  activityState = GetStateDescription(GetActivityState(actMember.ActivityId)),
                                  postsCount = GetAcitivityPostsCount(actMember.ActivityId),
                                  founder = GetActivityOrganizer(actMember.ActivityId),
                                  founderUrl = ApiHelper.Instance.GetUserHomepageLink(GetActivityOrganizerId(actMember.ActivityId)),
                                  currentClub = actMember.Activity.Club.ClubName,
                                  friendName = actMember.User.FullName,
                                  clubUrl = GetClubUrl(actMember.Activity.ClubId)
                              };
        }

        /// <summary>
        /// Returns -1 when no activity has this ID; otherwise it returns the entity's State after
        /// the automatic update step.
        /// </summary>
        public int GetActivityState(int activityID)
        {
            var activities = from a in _dataContext.Activities
                             where a.ActivityId == activityID
                             select a;
            // SingleOrDefault yields null when nothing matches and throws if more than one row
            // shares the ID.
            Activity activity = activities.SingleOrDefault();
            if (activity == null)
                return -1;
            // The entity is passed by ref so the automatic step can change it before State is
            // read.
            UpdateActivityStateAutomatic(ref activity);
            return activity.State;
        }

        public void UpdateActivityState(int activityID, int state)
        {
            // Accepts only states from activityStateSignUp to activityStateActivityFinished
            // inclusive. Any other value returns without a write or an error, as does an unknown
            // activity ID.
            if (state > activityStateActivityFinished || state < activityStateSignUp)
                return;
            var activities = from a in _dataContext.Activities
                             where a.ActivityId == activityID
                             select a;

            Activity activity = activities.SingleOrDefault();
            if (activity != null)
            {
                activity.State = state;
                _dataContext.SubmitChanges();
            }
        }
        
        /// <summary>
        /// Creates the activity, commits it, records an add-track entry for it, and returns the new
        /// ID.
        /// </summary>
        public int InsertActivity(string activityName, DateTime beginDateTime, DateTime endDateTime, string description, int activityType,
            string subject, string targetAudience, DateTime joinDeadLine, string address, string expense, int signUpLimit,
            string phone, string email, string msn, int qq, int clubID, int cityID, int state, bool isNeedPermission, bool isPublic, int singleUserSignUpLimit)
        {
            Activity activity = new Activity
                                    {
                                        ActivityName = activityName,
                                        BeginDateTime = beginDateTime,
                                        EndDateTime = endDateTime,
                                        Description = description,
                                        ActivityType = activityType,
                                        Subject = subject,
                                        TargetAudience = targetAudience,
                                        JoinDeadLine = joinDeadLine,
                                        Address = address,
                                        Expense = expense,
                                        SignUpLimit = signUpLimit,
                                        Phone = phone,
                                        Email = email,
                                        MSN = msn,
                                        QQ = qq,
                                        ClubId = clubID,
                                        CityId = cityID,
                                        State = state,
                                        IsNeedPermission = isNeedPermission,
                                        IsPublic = isPublic,
                                        SingleUserSignUpLimit = singleUserSignUpLimit
                                    };

            // The first SubmitChanges inserts the row so that activity.ActivityId holds the
            // database-generated key before it is passed to AddActivityAddTrack. Without it, the
            // track entry would receive the default ID instead.
            _dataContext.Activities.InsertOnSubmit(activity);
            _dataContext.SubmitChanges();
            AddActivityAddTrack(activity.ActivityId, activityName);
            // The second commit persists whatever AddActivityAddTrack added to the context.
            _dataContext.SubmitChanges();
            return activity.ActivityId;
        }
        
        /// <summary>
        /// Overwrites every editable field of the activity, including State, with the given values
        /// in one commit. State is written as given here, without the range check that
        /// UpdateActivityState performs.
        /// </summary>
        public void UpdateActivity(int activityID, string activityName, DateTime beginDateTime, DateTime endDateTime, 
            string description, int activityType, string subject, string targetAudience, DateTime joinDeadLine, 
            string address, string expense, int signUpLimit, string phone, string email, 
            string msn, int qq, int clubID, int cityID, int state, bool isNeedPermission, bool isPublic, int singleUserSignUpLimit)
        {
            // Like the other lookups, this query matches on the primary key, so SingleOrDefault
            // finds at most one row.
            var activities = from a in _dataContext.Activities
                             where a.ActivityId == activityID
                             select a;
            Activity activity = activities.SingleOrDefault();
            activity.ActivityName = activityName;
            activity.BeginDateTime = beginDateTime;
            activity.EndDateTime = endDateTime;
            activity.Description = description;
            activity.ActivityType = activityType;
            activity.Subject = subject;
            activity.TargetAudience = targetAudience;
            activity.JoinDeadLine = joinDeadLine;
            activity.Address = address;
            activity.Expense = expense;
            activity.SignUpLimit = signUpLimit;
            activity.Phone = phone;
            activity.Email = email;
            activity.MSN = msn;
            activity.QQ = qq;
            activity.ClubId = clubID;
            activity.CityId = cityID;
            activity.State = state;
            activity.IsNeedPermission = isNeedPermission;
            activity.IsPublic = isPublic;
            activity.SingleUserSignUpLimit = singleUserSignUpLimit;
            // A single commit writes all the field changes together.
            _dataContext.SubmitChanges();
        }

        #endregion
    }
}

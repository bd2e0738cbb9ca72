 /*
  * Queries the data context for activities and their members. It lists a user's activity
  * memberships, latest begin time first, with display fields built by helper calls per row, and it
  * answers existence, sign-up and lookup questions about one activity by ID. The organizer name
  * and ID lookups each select the one member whose type is "promoter", and the user listing calls
  * both for every row.
  */
 using System;
using System.Linq;
using LorveRel.Data;
using LorveRel.Api;
using System.Web;

namespace LorveRel.BusinessRules
{
    public partial class ActivityRules
    {
        #region Get User Activities


        public object GetUserActivites(string userID)
        {
            // The query is deferred, so the helper calls in the projection run per row only when
            // the caller enumerates the result.
            var aRecord = from a in _dataContext.ActivitiesMembers
                          where a.UserId == userID
                          orderby a.Activity.BeginDateTime descending
                          select new 
                          {
                              activityId =  a.ActivityId,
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
            // The unexecuted query is returned typed as object, so callers must cast or serialize
            // it to read the rows.
            return aRecord;
        }

        #endregion


        #region Is Sign Up Number Exceed

        public bool IsActivitySignUpNumExceeded(int activityId)
        {
            // Only a joined count strictly above SignUpLimit matches; with a limit of 10, ten
            // joined users give false and eleven give true.
            var a = from mActivity in _dataContext.Activities
                    where mActivity.ActivityId == activityId && GetJoinedUserNum(activityId) > mActivity.SignUpLimit
                    select mActivity;
            
            // SingleOrDefault throws if more than one activity has this ID.
            return a.SingleOrDefault() != null;
        }

        #endregion

        #region Is Sign Up Finished
        public bool IsActivitySignUpFinished(int activityId)
        {
            // At exactly the deadline the activity still matches, so sign-up stays open.
            var a = from mActivity in _dataContext.Activities
                    where mActivity.ActivityId == activityId && DateTime.Now <= mActivity.JoinDeadLine
                    select mActivity;

            // No match counts as finished, so an unknown ID also returns true.
            return a.SingleOrDefault() == null;
        }
        #endregion
        #region Is Activity Existed
        public bool IsActivityExisted(int activityID)
        {
            var m = from a in _dataContext.Activities
                    where a.ActivityId == activityID
                    select a;
            // Any number of matching rows above zero gives true.
            if (m.Count() > 0)
                return true;
            return false;
        }
        #endregion
        #region Get Activity Description
        public string GetActivityDescription(int activityID)
        {
            var d = from a in _dataContext.Activities
                    where a.ActivityId == activityID
                    select a;
            var activity = d.SingleOrDefault();
            if (activity != null)
                return activity.Description;
            // A missing activity gives an empty string, while a found activity's Description is
            // returned as it is.
            return "";
        }
        #endregion
        #region Get Acitivity Organizer
        public string GetActivityOrganizer(int activityID)
        {
            var d = from m in _dataContext.ActivitiesMembers
                    where (m.ActivityId == activityID) && (m.ActivitiesMemberType == "promoter")
                    select m;
            // SingleOrDefault throws if the activity has more than one promoter member.
            var member = d.SingleOrDefault();
            if (member != null)
                return member.User.FullName;
            // An empty string means no promoter member was found. GetActivityOrganizerId below
            // runs the same query, so keep both queries in step.
            return "";
        }
        #endregion
        #region Get Acitivity OrganizerId
        public string GetActivityOrganizerId(int activityID)
        {
            var d = from m in _dataContext.ActivitiesMembers
                    where (m.ActivityId == activityID) && (m.ActivitiesMemberType == "promoter")
                    select m;
            var member = d.SingleOrDefault();
            if (member != null)
                return member.User.UserId;
            // This matches the empty string from GetActivityOrganizer, so callers can test both
            // results the same way.
            return string.Empty;
        }
        #endregion
    }
}

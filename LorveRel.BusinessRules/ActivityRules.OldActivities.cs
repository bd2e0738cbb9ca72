/*
 * Lists the past activities a user joined, newest first, as anonymous objects carrying display
 * fields such as links, dates, state and organizer.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using LorveRel.Api;
using LorveRel.Data;
using LorveRel.SystemApps;

namespace LorveRel.BusinessRules
{
    public partial class ActivityRules
    {
        /// <summary>
        /// Returning object lets the anonymous projection leave the method; the query is deferred
        /// until the caller enumerates it.
        /// </summary>
        public object GetUserOldActivites(string userID)
        {
             return from m in _dataContext.ActivitiesMembers
                    where m.UserId == userID && m.Activity.EndDateTime <= DateTime.Now
                    orderby m.Activity.BeginDateTime descending
                    select new
                    {
                        activityId = m.ActivityId,
                        activityName = m.Activity.ActivityName,
                        activityUrl = GetAcitivityUrl(m.ActivityId),
                        activityDate = GetShortDate(m.Activity.BeginDateTime),
                        beginDateTime = GetLongDateTime(m.Activity.BeginDateTime),
                        signUpLimit =  GetActivityPeopleLimit(m.ActivityId,m.Activity.SignUpLimit),
                        activityState = GetStateDescription(GetActivityState(m.ActivityId)),
                        postsCount = GetAcitivityPostsCount(m.ActivityId),
                        founder = GetActivityOrganizer(m.ActivityId),
                        founderUrl = ApiHelper.Instance.GetUserHomepageLink(GetActivityOrganizerId(m.ActivityId)),
                        currentClub = m.Activity.Club.ClubName,
                        friendName = m.User.FullName,
                        clubUrl = GetClubUrl(m.Activity.ClubId)
                    };
        }
    }
}

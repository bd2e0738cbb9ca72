/*
 * Builds display-ready activity lists for one club: each activity row is projected into an
 * anonymous object with formatted dates, relative page links, organizer and state text. One method
 * returns the first 20, and the other pairs with a count method to serve numbered pages. Both
 * return null instead of an empty sequence when the club has no activities.
 */
using System;
using System.Linq;
using LorveRel.Data;

namespace LorveRel.BusinessRules
{
    public partial class ActivityRules
    {
        /// <summary>
        /// Returns the first 20 projected activities of the club, or null when it has none.
        /// </summary>
        public object GetClubActivity(int clubId)
        {
            // Each row's fields come from per-activity helper calls, such as state, post count and
            // organizer, as well as from the row's own columns.
            var cas = from a in _dataContext.Activities
                      where a.ClubId == clubId
                      select new
                      {
                          activityId = a.ActivityId,
                          activityName = a.ActivityName,
                          activityUrl = GetAcitivityUrl(a.ActivityId),
                          activityDate = GetShortDate(a.BeginDateTime),
                          beginDateTime = GetLongDateTime(a.BeginDateTime),
                          signUpLimit = GetActivityPeopleLimit(a.ActivityId, a.SignUpLimit),
                          activityState = GetStateDescription(GetActivityState(a.ActivityId)),
                          postsCount = GetAcitivityPostsCount(a.ActivityId),
                          founder = GetActivityOrganizer(a.ActivityId),
                          founderUrl = ApiHelper.Instance.GetUserHomepageLink(GetActivityOrganizerId(a.ActivityId)), 
                          currentClub = a.Club.ClubName,
                          clubUrl = GetClubUrl(a.Club.ClubId)
                      };
            // Count() executes the query once just to test for emptiness; the sequence returned
            // below runs it again when the caller enumerates it.
            if (cas.Count() > 0)
            {
                return cas.Take(20);
            }
            return null;
        }
        private string GetShortDate(DateTime dt)
        {
            // Two-digit month and day with no year, so a date in March on the 5th gives "03-05".
            return dt.ToString("MM-dd");
        }
        private string GetLongDateTime(DateTime dt)
        {
            // Adds a 24-hour time to the short date, e.g. "03-05 14:30".
            return dt.ToString("MM-dd HH:mm");
        }
        private string GetClubUrl(int clubId)
        {
            // Relative link; club 7 gives "/club/default.aspx?clubId=7".
            return "/club/default.aspx?clubId=" + clubId.ToString();
        }
        private string GetAcitivityUrl(int activityId)
        {
            return "/activity/detail.aspx?activityId=" + activityId.ToString();
        }
        #region --活动专区--
        /// <summary>
        /// 获取某个部落里的活动数量
        /// </summary>
        public int GetClubPagingActivityCount(int clubId)
        {
            // Counts every activity of the club, matching the rows the paging method below pages
            // over.
            var ca = from a in _dataContext.Activities
                     where a.ClubId == clubId
                     select a;
            return ca.Count();
        }
        /// <summary>
        /// 获取某个部落里的活动
        /// </summary>
        public object GetClubPagingActivity(int clubId, int beginId, int pageSize)
        {
            var cas = from a in _dataContext.Activities
                      where a.ClubId == clubId
                      select new
                      {
                          activityId = a.ActivityId,
                          activityName = a.ActivityName,
                          activityUrl = GetAcitivityUrl(a.ActivityId),
                          activityDate = GetShortDate(a.BeginDateTime),
                          beginDateTime = GetLongDateTime(a.BeginDateTime),
                          signUpLimit = GetActivityPeopleLimit(a.ActivityId, a.SignUpLimit),
                          activityState = GetStateDescription(GetActivityState(a.ActivityId)),
                          postsCount = GetAcitivityPostsCount(a.ActivityId),
                          founder = GetActivityOrganizer(a.ActivityId),
                          founderUrl = ApiHelper.Instance.GetUserHomepageLink(GetActivityOrganizerId(a.ActivityId)),
                          currentClub = a.Club.ClubName,
                          clubUrl = GetClubUrl(a.Club.ClubId)
                      };
            if (cas.Count() > 0)
            {
                // beginId is a row offset, not an activity id. AsEnumerable makes Skip and Take
                // run in memory over the projected rows, so beginId 20 with pageSize 10 yields the
                // 21st to 30th items.
                return cas.AsEnumerable().Skip(beginId).Take(pageSize);
            }
            return null;
        }


        #endregion
    }
}

/*
 * Manages mark levels held in the data context's Marks table and awards marks to users. Levels
 * form a chain of score ranges, each with a DownLimitMark and an UpLimitMark. Inserting a level
 * closes the current last level's range, and deleting one clears the new last level's upper limit,
 * so the top level stays open-ended. GetLevelInfoByTotalMark maps a total to its level, and
 * AddMarkByUserId uses that level to cap the marks a user can gain per day. Every query and save
 * goes through the one context returned by LorveRelDataContext.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LorveRel.Data;

namespace LorveRel.BusinessRules
{
    public class MarkRules
    {
        /// <summary>
        /// Created on first access to Instance and reused afterwards.
        /// </summary>
        private static MarkRules _instance = null;

        public static MarkRules Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MarkRules();
                }
                return _instance;
            }
        }

        #region Property

        /// <summary>
        /// Each access returns the shared LorveRelDataContext.Instance, so entities loaded by one
        /// method are tracked and saved by that same context.
        /// </summary>
        public LorveRelDataContext m_DataContext
        {
            get { return LorveRelDataContext.Instance; }
        }

        #endregion

        #region Method

        public IEnumerable<Mark> GetMarkLevel()
        {
            return from m in m_DataContext.Marks
                   select m;
        }

        public Mark GetMarkInfoByMarkId(int markId)
        {
            IEnumerable<Mark> result = from m in m_DataContext.Marks
                                       where m.MarkId == markId
                                       select m;
            // SingleOrDefault gives null when no level has the id and throws if more than one
            // does.
            return result.SingleOrDefault();
        }

        public int GetMarkCount()
        {
            var result = from m in m_DataContext.Marks
                         select m;
            return result.Count();
        }

        public void UpdateMarkInfo(int markId,string title,int everydayLimitMark)
        {
            IEnumerable<Mark> result = from m in m_DataContext.Marks
                                       where m.MarkId == markId
                                       select m;
            Mark markInfo = result.SingleOrDefault();
            // An unknown id leaves the table unchanged without raising an error.
            if (markInfo != null)
            {
                markInfo.Title = title;
                markInfo.EveryDayLimitMark = everydayLimitMark;
                m_DataContext.SubmitChanges();
            }
        }

        public void DeleteMark(int markId)
        {
            IEnumerable<Mark> result = from m in m_DataContext.Marks
                                       where m.MarkId == markId
                                       select m;
            Mark markInfo = result.SingleOrDefault();
            m_DataContext.Marks.DeleteOnSubmit(markInfo);
            m_DataContext.SubmitChanges();
            // After the deletion is committed, the row now returned last becomes the top level, so
            // its upper limit is cleared to make it open-ended; Last throws if no levels remain.
            Mark lastMark = GetLastMarkLevel();
            lastMark.UpLimitMark = null;
            m_DataContext.SubmitChanges();
        }


        public Mark GetLastMarkLevel()
        {
            IEnumerable<Mark> result = from m in m_DataContext.Marks
                         select m;
            return result.Last();
        }

        public void InsertMarkLevel(int downLimitMark, string title, int everydayLimitMark)
        {
            // Example: the last level starts at 200 and is open-ended; inserting downLimitMark 300
            // sets its UpLimitMark to 299, and the new level, with no upper limit set, becomes the
            // top; one SubmitChanges saves both changes.
            Mark lastMark = GetLastMarkLevel();
            lastMark.UpLimitMark = downLimitMark - 1;
            Mark newMark = new Mark() { DownLimitMark = downLimitMark, Title = title, EveryDayLimitMark = everydayLimitMark };
            m_DataContext.Marks.InsertOnSubmit(newMark);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// Adds a level without touching the current last level, for when its upper limit is
        /// already set.
        /// </summary>
        public void InsertMarkLevel_LastHaveUpLimit(int downLimitMark, string title, int everydayLimitMark)
        {
            Mark newMark = new Mark() { DownLimitMark = downLimitMark, Title = title, EveryDayLimitMark = everydayLimitMark };
            m_DataContext.Marks.InsertOnSubmit(newMark);
            m_DataContext.SubmitChanges();
        }

        public Mark GetLevelInfoByTotalMark(int totalMark)
        {
            IEnumerable<Mark> result = from m in m_DataContext.Marks
                         select m;
            // Totals at or below the first level's upper limit map to the first level, and totals
            // at or above the last level's lower limit map to the last.
            if (totalMark <= result.First().UpLimitMark)
            {
                return result.First();
            }
            if (totalMark >= result.Last().DownLimitMark)
            {
                return result.Last();
            }
            // Otherwise it looks for neighbours i and i+1 with UpLimit[i] < total <= UpLimit[i+1];
            // with upper limits 99, 199 and null, a total of 150 returns the second level. A
            // comparison against a null limit is false, and null is returned if no pair matches.
            for (int i = 0; i < result.Count(); i++)
            {
                if (totalMark > result.ToArray().ElementAt(i).UpLimitMark && totalMark <= result.ToArray().ElementAt(i + 1).UpLimitMark)
                {
                    return result.ToArray().ElementAt(i + 1);
                }
            }
            return null;
        }

        public void AddMarkByUserId(string userId)
        {
            User userInfo = UserRules.Instance.GetUserByUserId(userId);
            // A user with no total yet starts at one mark for today and one in total.
            if (userInfo.GrandTotalMark == null)
            {
                userInfo.TodayMark = 1;
                userInfo.GrandTotalMark = 1;
                userInfo.LastUpdateMarkDateTime = DateTime.Now;
            }
            else
            {
                // The level is taken from the total before this award, and its EveryDayLimitMark
                // caps TodayMark.
                Mark markLevelInfo = GetLevelInfoByTotalMark((int)userInfo.GrandTotalMark);
                if (userInfo.LastUpdateMarkDateTime == null)
                {
                    userInfo.TodayMark = 1;
                    userInfo.GrandTotalMark = 1;
                    userInfo.LastUpdateMarkDateTime = DateTime.Now;
                }
                else
                {
                    // Both times are formatted as yy/MM/dd and parsed back, so only the dates are
                    // compared; an earlier date means a new day, which resets TodayMark to 1.
                    if (Convert.ToDateTime(((DateTime)userInfo.LastUpdateMarkDateTime).ToString("yy/MM/dd")).CompareTo(Convert.ToDateTime(DateTime.Now.ToString("yy/MM/dd"))) < 0)
                    {
                        userInfo.TodayMark = 1;
                        userInfo.GrandTotalMark = userInfo.GrandTotalMark + 1;
                        userInfo.LastUpdateMarkDateTime = DateTime.Now;
                    }
                    else
                    {
                        // On the same day a mark is added only while TodayMark is below the daily
                        // limit; with a limit of 5 and TodayMark 5, nothing changes.
                        if (userInfo.TodayMark < markLevelInfo.EveryDayLimitMark)
                        {
                            userInfo.TodayMark = userInfo.TodayMark + 1;
                            userInfo.GrandTotalMark = userInfo.GrandTotalMark + 1;
                            userInfo.LastUpdateMarkDateTime = DateTime.Now;
                        }
                    }
                }
            }
            // Saves whatever the chosen branch changed; once the daily limit is reached, nothing
            // has changed.
            m_DataContext.SubmitChanges();
        }

        #endregion
    }
}

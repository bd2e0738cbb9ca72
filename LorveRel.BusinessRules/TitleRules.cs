/*
 * Manages titles and which titles a user holds. Title rows are listed, added, renamed, given an
 * icon file name and deleted through the context returned by LorveRelDataContext.Instance, and
 * each change is submitted at once. A user's titles live in that user's TitleId string as ids
 * joined by '-', such as "3-7-9". AdwardTitleToUser appends to that string and DeleteTitleToUser
 * removes one entry from it. GetTitleIcon turns a stored file name into a site-relative path.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using LorveRel.Data;

namespace LorveRel.BusinessRules
{
    public class TitleRules
    {
        private static TitleRules _instance = null;

        public static TitleRules Instance
        {
            get
            {
                // Created on the first read of Instance; the private constructor leaves this as
                // the only way to get an object.
                if (_instance == null)
                {
                    _instance = new TitleRules();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Every query and SubmitChanges in this class goes through this property, so all of them
        /// use whatever context LorveRelDataContext.Instance returns at that moment.
        /// </summary>
        public LorveRelDataContext m_DataContext
        {
            get { return LorveRelDataContext.Instance; }
        }

        /// <summary>
        /// 获取称号头像环境地址
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string GetTitleIcon(string fileName)
        {

            // Plain concatenation with no check: "a.png" gives "/upload/TitleIcon/a.png".
            return "/upload/TitleIcon/" + fileName;
        }

        /// <summary>
        /// 获取所有称号
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Title> GetTitles()
        {
            // Returns the query itself, which runs only when the caller enumerates it, and runs
            // again on each enumeration.
            return from t in m_DataContext.Titles
                   select t;
        }

        /// <summary>
        /// 新增称号
        /// </summary>
        /// <param name="name"></param>
        public void InsertTitle(String name)
        {
            Title title = new Title()
                              {
                                  Name = name
                              };
            // Only Name is set, so the other columns keep their defaults; the row is written by
            // the SubmitChanges call right after.
            m_DataContext.Titles.InsertOnSubmit(title);
            m_DataContext.SubmitChanges();
        }

        public int GetNewTitleId()
        {
            IEnumerable<Title> titles = from t in m_DataContext.Titles
                                        select t;

            // Because titles is typed as IEnumerable, Last runs in memory. Every row is fetched,
            // and the id of the final one is returned, in whatever order the query yields rows. An
            // empty table makes Last throw.
            return titles.Last().TitleId;
        }

        /// <summary>
        /// 删除称号
        /// </summary>
        /// <param name="titleId"></param>
        public void DeleteTitle(int titleId)
        {
            IEnumerable<Title> titles = from t in m_DataContext.Titles
                                        where t.TitleId == titleId
                                        select t;
            // SingleOrDefault gives null when no title has this id and throws if more than one
            // does.
            var tTitle = titles.SingleOrDefault();
            m_DataContext.Titles.DeleteOnSubmit(tTitle);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 修改称号
        /// </summary>
        /// <param name="titleId"></param>
        /// <param name="name"></param>
        public void UpdateTitle(int titleId, string name)
        {
            IEnumerable<Title> titles = from t in m_DataContext.Titles
                                        where t.TitleId == titleId
                                        select t;
            // When no title matches, nothing is changed or submitted.
            var tTitle = titles.SingleOrDefault();
            if (tTitle != null)
            {
                tTitle.Name = name;
                m_DataContext.SubmitChanges();
            }
        }

        /// <summary>
        /// 修改称号图标
        /// </summary>
        /// <param name="titleId"></param>
        /// <param name="fileName"></param>
        public void UpdateTitleIcon(int titleId, string fileName)
        {
            IEnumerable<Title> titles = from t in m_DataContext.Titles
                                        where t.TitleId == titleId
                                        select t;
            var tTitle = titles.SingleOrDefault();
            if (tTitle != null)
            {
                // Stores the file name as given, with no path added; GetTitleIcon can build the
                // path from it.
                tTitle.Icon = fileName;
                m_DataContext.SubmitChanges();
            }
        }

        /// <summary>
        /// 根据titleId获得title信息
        /// </summary>
        /// <param name="titleId"></param>
        /// <returns></returns>
        public Title GetTitleInfoById(int titleId)
        {
            IEnumerable<Title> titles = from t in m_DataContext.Titles
                                        where t.TitleId == titleId
                                        select t;

            // Null when no title has this id.
            return titles.SingleOrDefault();
        }

        /// <summary>
        /// 授予称号
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="titleId"></param>
        public void AdwardTitleToUser(string userId, int titleId)
        {
            var users = m_DataContext.Users.Where(u => u.UserId == userId);
            var tUser = users.SingleOrDefault();
            // With no titles yet, the id becomes the whole string. Otherwise it is appended after
            // a '-', so "3-7" plus 9 gives "3-7-9". An id already present is added again.
            if (string.IsNullOrEmpty(tUser.TitleId))
            {
                tUser.TitleId = titleId.ToString();
            }
            else
            {
                tUser.TitleId = tUser.TitleId + "-" + titleId.ToString();
            }
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 成员移除称号
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="titleId"></param>
        public void DeleteTitleToUser(string userId, string titleId)
        {
            var users = m_DataContext.Users.Where(u => u.UserId == userId);
            var tUser = users.SingleOrDefault();
            // A string with no '-' holds a single id. It is cleared to null only when it equals
            // titleId exactly, and left as it is otherwise.
            if (tUser.TitleId.IndexOf('-') == -1)
            {
                if (tUser.TitleId == titleId)
                {
                    tUser.TitleId = null;
                }
            }
            else
            {
                var titles = tUser.TitleId.Split('-');
                int matchIndex = -1;
                string titleIds = "";
                // If an id occurs more than once, matchIndex keeps the index of the last match. With
                // no match matchIndex stays -1, and the list is rebuilt unchanged.
                for (int i = 0; i < titles.Count(); i++)
                {
                    if (titles[i] == titleId)
                    {
                        matchIndex = i;
                    }
                }
                // A match at the front rebuilds the list from index 1 on, so removing "3" from
                // "3-7-9" gives "7-9".
                if (matchIndex == 0)
                {
                    for (int i = 1; i < titles.Count(); i++)
                    {
                        if (i != titles.Count() - 1)
                        {
                            titleIds = titleIds + titles[i] + "-";
                        }
                        else
                        {
                            titleIds = titleIds + titles[i];
                        }
                    }
                }
                else
                {
                    // A match at the end rebuilds every entry but the last, so removing "9" from
                    // "3-7-9" gives "3-7".
                    if (matchIndex == titles.Count() - 1)
                    {
                        for (int i = 0; i < titles.Count() - 1; ++i)
                        {
                            if (i != titles.Count() - 2)
                            {
                                titleIds = titleIds + titles[i] + "-";
                            }
                            else
                            {
                                titleIds = titleIds + titles[i];
                            }
                        }
                    }
                    else
                    {
                        // Skips the entry at matchIndex: "3-7-9" without "7" gives "3-9".
                        for (int i = 0; i < titles.Count(); ++i)
                        {
                            if (i != titles.Count() - 1)
                            {
                                if (i != matchIndex)
                                {
                                    titleIds = titleIds + titles[i] + "-";
                                }
                            }
                            else
                            {
                                titleIds = titleIds + titles[i];
                            }
                        }
                    }
                }
                // The rebuilt list replaces the old one and is submitted below, as in the
                // single-id case.
                tUser.TitleId = titleIds;
            }
            m_DataContext.SubmitChanges();
        }
    }
}

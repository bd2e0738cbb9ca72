/*
 * Implements the webcast lesson rules on a LINQ to SQL data context: it records reservations and
 * visits, counts and pages lessons, reservations and visits, and looks up lesson attributes. Each
 * BusinessRules object owns one GarmeZaDataContext. Write methods load or create entities through
 * that context and save them with SubmitChanges, so a change is only persisted by the instance
 * that made it. Reservation methods also write activity tracks through the shared static API
 * helper, and GetTrackText turns a stored track type and its parameters back into HTML. Most
 * lesson queries leave out soft-deleted lessons (IsDelete true).
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using LorveRel.Api;

namespace LorveRel.Application.WebCast
{
    /// <summary>
    /// 业务规则处理模块
    /// (请使用LINQ to SQL编写业务规则)
    /// </summary>
    public class BusinessRules : LorveRelApplication
    {
        /// <summary>
        /// Every query, insert and SubmitChanges of this instance goes through this context.
        /// Entities loaded by it stay tracked, so setting a property on them (for example
        /// ReservationDateTime or ViewCount) is saved by the next SubmitChanges on the same
        /// context.
        /// </summary>
        GarmeZaDataContext m_DataContext = new GarmeZaDataContext();
        /// <summary>
        /// Static and shared by all instances. It is fetched once from LorveRelAppPool when the
        /// type is initialized, and it supplies the current user id and the track storage.
        /// </summary>
        public static IApiHelper ApiHelperInstance = LorveRelAppPool.Instance.GetApiHelper();

        public static BusinessRules Instance
        {
            get
            {
                // Each access builds a new object with its own data context. Entities and pending
                // changes of one instance are therefore not visible to another one, and calls such
                // as Instance.GetLessonByLessonId run against a separate context.
                return new BusinessRules();
            }
        }

        #region 公开方法

        /// <summary>
        /// Keeps at most one live reservation (ReservationType 1) per user and lesson: the first
        /// call inserts it and writes a type 0 track, and later calls only refresh
        /// ReservationDateTime. Only rows whose lesson is not deleted are matched. SingleOrDefault
        /// throws if two matching rows already exist.
        /// </summary>
        public void ReserveLiveLesson(string userId, string lessonId)
        {
            IQueryable<Reservation> reservations = m_DataContext.Reservations.Where(r =>
                (r.LessonId == lessonId)
                && (r.UserId == userId)
                && (r.ReservationType == 1)
                && (r.Lesson.IsDelete == false));

            if (reservations.Count() == 0)
            {
                Reservation reservation = new Reservation
                {
                    UserId = userId,
                    LessonId = lessonId,
                    ReservationDateTime = DateTime.Now,
                    ReservationType = 1
                };
                m_DataContext.Reservations.InsertOnSubmit(reservation);
                // The track is written only on the first reservation. AddLessonReservationTrack
                // reads LessonName from GetLessonByLessonId, so the lesson must exist and must not
                // be deleted.
                AddLessonReservationTrack(lessonId, 0);
            }
            else
            {
                Reservation reservation = reservations.SingleOrDefault();
                reservation.ReservationDateTime = DateTime.Now;
            }
            // One submit saves either the new row or the refreshed time.
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// Same upsert as ReserveLiveLesson, but for ReservationType 2 (download), with track type
        /// 1. The track call comes before InsertOnSubmit here. The track does not depend on the
        /// pending row, because the lesson name is read through a separate instance.
        /// </summary>
        public void ReserveDownloadLesson(string userId, string lessonId)
        {
            IQueryable<Reservation> reservations = m_DataContext.Reservations.Where(r =>
                (r.LessonId == lessonId)
                && (r.UserId == userId)
                && (r.ReservationType == 2)
                && (r.Lesson.IsDelete == false));

            if (reservations.Count() == 0)
            {
                Reservation reservation = new Reservation
                {
                    UserId = userId,
                    LessonId = lessonId,
                    ReservationDateTime = DateTime.Now,
                    ReservationType = 2
                };
                AddLessonReservationTrack(lessonId, 1);
                m_DataContext.Reservations.InsertOnSubmit(reservation);
            }
            else
            {
                Reservation reservation = reservations.SingleOrDefault();
                reservation.ReservationDateTime = DateTime.Now;
            }
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// Keeps one Visited row of Type 2 per user and lesson: it inserts the row on the first
        /// call and only updates VisiteDateTime on later calls. No track is written, and the view
        /// count is not changed.
        /// </summary>
        public void VisitDownloadLesson(string userId, string lessonId)
        {
            IQueryable<Visited> visiteds = m_DataContext.Visiteds.Where(v =>
                (v.LessonId == lessonId)
                && (v.UserId == userId)
                && (v.Type == 2)
                && (v.Lesson.IsDelete == false));

            if (visiteds.Count() == 0)
            {
                Visited visited = new Visited
                {
                    VisiteDateTime = DateTime.Now,
                    LessonId = lessonId,
                    UserId = userId,
                    Type = 2
                };
                m_DataContext.Visiteds.InsertOnSubmit(visited);
            }
            else
            {
                Visited visited = visiteds.SingleOrDefault();
                visited.VisiteDateTime = DateTime.Now;
            }
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// Records a play visit (Type 1) in the same way as VisitDownloadLesson, and also
        /// increments the lesson's ViewCount on every call, including repeat visits by the same
        /// user.
        /// </summary>
        public void VisitPlayLesson(string userId, string lessonId)
        {
            IQueryable<Visited> visiteds = m_DataContext.Visiteds.Where(v =>
                (v.LessonId == lessonId)
                && (v.UserId == userId)
                && (v.Type == 1)
                && (v.Lesson.IsDelete == false));

            if (visiteds.Count() == 0)
            {
                Visited visited = new Visited
                {
                    VisiteDateTime = DateTime.Now,
                    LessonId = lessonId,
                    UserId = userId,
                    Type = 1
                };
                m_DataContext.Visiteds.InsertOnSubmit(visited);
            }
            else
            {
                Visited visited = visiteds.SingleOrDefault();
                visited.VisiteDateTime = DateTime.Now;
            }

            // The lesson is loaded through this instance's own context, so the ViewCount change is
            // tracked and saved by the SubmitChanges below. A missing or deleted lesson gives null
            // here.
            Lesson lesson = GetLessonByLessonId(lessonId);
            // A null ViewCount starts at 1; otherwise it goes up by one, for example 7 becomes 8.
            lesson.ViewCount = lesson.ViewCount == null ? 1 : lesson.ViewCount + 1;

            m_DataContext.SubmitChanges();
        }


        /// <summary>
        /// Appends a track for the current user (read from the API helper, not from a parameter),
        /// with the lesson name as its only parameter. The type passed in selects the wording in
        /// GetTrackText: 0 for a live reservation and 1 for a download reservation.
        /// </summary>
        public void AddLessonReservationTrack(string lessonid, int type)
        {
            string lessonName = Instance.GetLessonByLessonId(lessonid).LessonName;
            ApiHelperInstance.AppendTodayTrack(ApiHelperInstance.GetCurrentUserId(), typeof(BusinessRules),
                type, new string[] { lessonName });
        }


        /// <summary>
        /// Stores a track whose parameters are, in this order, friendId, lessonid and lessonName.
        /// GetTrackText case 2 reads them by these positions.
        /// </summary>
        public void AddLessonToFriendTrack(string friendId, string lessonid, int type)
        {
            string lessonName = Instance.GetLessonByLessonId(lessonid).LessonName;
            ApiHelperInstance.AddTrack(ApiHelperInstance.GetCurrentUserId(), typeof(BusinessRules),
                type, new string[] { friendId, lessonid, lessonName });
        }


        /// <summary>
        /// Builds the HTML sentence for a stored track. Any type other than 0, 1 or 2 gives an
        /// empty string.
        /// </summary>
        public override string GetTrackText(int type, string[] parameters)
        {
            string trackText = string.Empty;

            switch (type)
            {
                case 0:
                    // Each parameter becomes an HTML-encoded link, and all but the last are
                    // followed by a full-width comma. For example, ["A","B"] gives
                    // "<a…>A</a>，<a…>B</a> " before the closing wording is added.
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        if (i != parameters.Length - 1)
                        {
                            trackText += string.Format("<a href='/WebCast/Default.aspx'>{0}</a>，", WebUtility.HtmlEncode(parameters[i]));
                        }
                        else
                        {
                            trackText += string.Format("<a href='/WebCast/Default.aspx'>{0}</a> ", WebUtility.HtmlEncode(parameters[i]));
                        }
                    }
                    trackText = "预约了课程 " + trackText + "的直播";

                    break;
                case 1:
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        if (i != parameters.Length - 1)
                        {
                            trackText += string.Format("<a href='/WebCast/Default.aspx'>{0}</a>，", WebUtility.HtmlEncode(parameters[i]));
                        }
                        else
                        {
                            trackText += string.Format("<a href='/WebCast/Default.aspx'>{0}</a> ", WebUtility.HtmlEncode(parameters[i]));
                        }
                    }
                    trackText = "预约了课程 " + trackText + "的下载";
                    break;
                case 2:
                    // parameters[0] is the friend's user id, which is used both for the homepage
                    // link and for the FullName lookup. parameters[1] is placed in the lesson
                    // query string, and parameters[2] is the encoded lesson name.
                    trackText = string.Format("给好友 <a href='{0}'>{1}</a> 点播了课程 <a href='/WebCast/Default.aspx?lessonid={2}'>{3}</a>",
                        ApiHelperInstance.GetUserHomepageLink(parameters[0]),
                        WebUtility.HtmlEncode(ApiHelperInstance.GetUserDataById(parameters[0]).FullName),
                        parameters[1],
                        WebUtility.HtmlEncode(parameters[2]));
                    break;
            }
            return trackText;
        }


        /// <summary>
        /// Counts non-deleted lessons that match the filters in nvcParam. It has to apply the same
        /// rules as GetPagedLessonsByNvc so that the count matches the pages. Unknown keys are
        /// ignored, and an empty collection counts every non-deleted lesson.
        /// </summary>
        public int GetAllLessonsCount(NameValueCollection nvcParam)
        {
            Expression<Func<Lesson, bool>> predicate = PredicateExtensions.True<Lesson>();

            foreach (string key in nvcParam)
            {
                // Declared inside the loop so that each lambda captures its own variable. If it
                // were moved outside the loop, every predicate would see the last key's value when
                // the query runs.
                string condition = string.Empty;

                switch (key)
                {
                    case "LessonName":
                        {
                            condition = nvcParam[key];
                            predicate = predicate.And(u => u.LessonName.Contains(condition));
                        } break;
                    case "SeriesId":
                        {
                            condition = nvcParam[key];
                            // "All" is the sentinel for no series filter. Any other value goes
                            // through int.Parse when the query is built.
                            if (condition != "All")
                            {
                                predicate = predicate.And(u => u.SeriesAttValId == int.Parse(condition));
                            }
                        } break;
                    case "Trainer":
                        {
                            condition = nvcParam[key];
                            // "全部" is the same value GetAllTrainers puts first in its list, so
                            // choosing it disables the speaker filter.
                            if (condition != "全部")
                            {
                                predicate = predicate.And(u => u.Speaker.Contains(condition));
                            }
                        } break;
                    case "VisitStyle":
                        {
                            condition = nvcParam[key];
                            if (condition != "All")
                            {
                                // Only "Visit" and "Download" add a condition. Any other value
                                // other than "All" adds nothing.
                                if (condition == "Visit")
                                {
                                    predicate = predicate.And(u => u.OnLineUrl.Length > 0);
                                }
                                else if (condition == "Download")
                                {
                                    predicate = predicate.And(u => u.VideoDLUrl.Length > 0);
                                }
                            }
                        } break;
                    case "StartDate":
                        {
                            condition = nvcParam[key];
                            // Both date bounds are strict, so a lesson whose EpisodeTime equals
                            // the given date is excluded by StartDate as well as by EndDate.
                            predicate = predicate.And(u => u.EpisodeTime > Convert.ToDateTime(condition));
                        } break;
                    case "EndDate":
                        {
                            condition = nvcParam[key];
                            predicate = predicate.And(u => u.EpisodeTime < Convert.ToDateTime(condition));
                        } break;
                }
            }

            return GetAllLessons().Where(predicate).Count();
        }


        public IQueryable<Lesson> GetAllLessons()
        {
            // This is the base query for both filter methods. It excludes deleted lessons and
            // orders them newest first by EpisodeTime, and that ordering is the order used for
            // paging.
            return m_DataContext.Lessons.Where(al => al.IsDelete == false).OrderByDescending(al => al.EpisodeTime);
        }


        public int GetReservationTypeByLessonId(string lessonId)
        {
            // The user is always the current user from the API helper. Unlike most queries here,
            // this one does not check whether the lesson is deleted.
            string userId = ApiHelperInstance.GetCurrentUserId();
            IQueryable<Reservation> reservations = m_DataContext.Reservations.Where(rtl => rtl.LessonId == lessonId && rtl.UserId == userId);
            // The current member's latest reservation of the lesson gives the type; with none it
            // is 0.
            return reservations.OrderByDescending(rtl => rtl.ReservationDateTime).Select(rtl => rtl.ReservationType).FirstOrDefault();
        }


        public void DeleteReservationById(int reservationId)
        {
            // Matches by id only when the reservation's lesson is not deleted. Otherwise the
            // result is null, and that null is then passed to DeleteOnSubmit.
            Reservation reservation = m_DataContext.Reservations.Where(rvl => rvl.ReservationId == reservationId && rvl.Lesson.IsDelete == false).SingleOrDefault();
            m_DataContext.Reservations.DeleteOnSubmit(reservation);
            m_DataContext.SubmitChanges();
        }


        /// <summary>
        /// Counts the reservations still pending for a user: those whose lesson airs in the future,
        /// plus those whose lesson has no download URL yet. Union removes duplicates, so a
        /// reservation that meets both conditions is counted once. It must stay in step with
        /// GetReservingLessonsByUserId.
        /// </summary>
        public int GetReservingLessonsByUserIdCount(string userId)
        {
            IEnumerable<Reservation> result = m_DataContext.Reservations.Where(ls => ls.UserId == userId &&
                        DateTime.Now < ls.Lesson.EpisodeTime && ls.Lesson.IsDelete == false)//只要直播课程（Live）
                .Union(m_DataContext.Reservations.Where(l => l.UserId == userId &&
                        l.Lesson.VideoDLUrl == null && l.Lesson.IsDelete == false));//只要下载课程（Download）;
            return result.Count();
        }


        public List<Reservation> GetReservingLessonsByUserId(string userId, int beginId, int pageSize)
        {
            IEnumerable<Reservation> result = m_DataContext.Reservations.Where(ls => ls.UserId == userId &&
                      DateTime.Now < ls.Lesson.EpisodeTime && ls.Lesson.IsDelete == false)//只要直播课程（Live）
              .Union(m_DataContext.Reservations.Where(l => l.UserId == userId &&
                     l.Lesson.VideoDLUrl == null && l.Lesson.IsDelete == false));//只要下载课程（Download）
            // Paging is in ascending EpisodeTime, so the lesson that airs soonest comes first.
            // beginId is a row offset, not an id.
            return result.OrderBy(l => l.Lesson.EpisodeTime).Skip(beginId).Take(pageSize).ToList();
        }


        /// <summary>
        /// A reservation counts as done once its lesson has aired and has a download URL. These are
        /// lessons that no longer meet either of the pending conditions above.
        /// </summary>
        public int GetReservedLessonsByUserIdCount(string userId)
        {
            IEnumerable<Reservation> result = m_DataContext.Reservations.Where(ls => ls.UserId == userId &&
               DateTime.Now >= ls.Lesson.EpisodeTime && ls.Lesson.VideoDLUrl != null && ls.Lesson.IsDelete == false);
            return result.Count();
        }


        public List<Reservation> GetReservedLessonsByUserId(string userId, int beginId, int pageSize)
        {
            IEnumerable<Reservation> result = m_DataContext.Reservations.Where(ls => ls.UserId == userId &&
               DateTime.Now >= ls.Lesson.EpisodeTime && ls.Lesson.VideoDLUrl != null && ls.Lesson.IsDelete == false).OrderBy(ls => ls.Lesson.EpisodeTime);
            // Takes a page in ascending EpisodeTime and then reverses only that page. For example,
            // with lessons t1…t5, beginId 0 and pageSize 2 give t2, t1, and beginId 2 gives t4,
            // t3.
            return result.Skip(beginId).Take(pageSize).Reverse().ToList();
        }


        public int GetVisitedLessonsByUserIdCount(string userId)
        {
            // Only visits made at or after the lesson's EpisodeTime are counted, so a visit
            // recorded before the lesson aired is excluded.
            IEnumerable<Visited> visiteds = m_DataContext.Visiteds.Where(vls =>
                vls.UserId == userId &&
                vls.VisiteDateTime >= vls.Lesson.EpisodeTime &&
                vls.Lesson.IsDelete == false);
            return visiteds.Count();
        }


        public List<Visited> GetVisitedLessonsByUserId(string userId, int beginId, int pageSize)
        {
            IEnumerable<Visited> visiteds = m_DataContext.Visiteds.Where(vls =>
                vls.UserId == userId &&
                vls.VisiteDateTime >= vls.Lesson.EpisodeTime &&
                vls.Lesson.IsDelete == false).OrderBy(vls => vls.Lesson.EpisodeTime);
            // Uses the same page-then-reverse order as GetReservedLessonsByUserId, so the newest
            // item comes first within a page while the pages run from oldest to newest.
            return visiteds.Skip(beginId).Take(pageSize).Reverse().ToList();
        }


        /// <summary>
        /// Returns one page of the filtered lessons, newest first. Its key handling matches
        /// GetAllLessonsCount. The extra IsDelete test in each condition narrows nothing further,
        /// because GetAllLessons already applies it.
        /// </summary>
        public List<Lesson> GetPagedLessonsByNvc(int startIndex, int pageSize, NameValueCollection nvcParam)
        {
            Expression<Func<Lesson, bool>> predicate = PredicateExtensions.True<Lesson>();

            foreach (string key in nvcParam)
            {
                // Declared per iteration for the same closure reason as in GetAllLessonsCount.
                string condition = string.Empty;

                switch (key)
                {
                    case "LessonName":
                        {
                            condition = nvcParam[key];
                            predicate = predicate.And(u => u.LessonName.Contains(condition) && u.IsDelete == false);
                        } break;
                    case "SeriesId":
                        {
                            condition = nvcParam[key];
                            if (condition != "All")
                            {
                                predicate = predicate.And(u => u.SeriesAttValId == int.Parse(condition) && u.IsDelete == false);
                            }
                        } break;
                    case "Trainer":
                        {
                            condition = nvcParam[key];
                            if (condition != "全部")
                            {
                                predicate = predicate.And(u => u.Speaker.Contains(condition) && u.IsDelete == false);
                            }
                        } break;
                    case "VisitStyle":
                        {
                            condition = nvcParam[key];
                            if (condition != "All")
                            {
                                if (condition == "Visit")
                                {
                                    predicate = predicate.And(u => u.OnLineUrl.Length > 0 && u.IsDelete == false);
                                }
                                else if (condition == "Download")
                                {
                                    predicate = predicate.And(u => u.VideoDLUrl.Length > 0 && u.IsDelete == false);
                                }
                            }
                        } break;
                    case "StartDate":
                        {
                            condition = nvcParam[key];
                            predicate = predicate.And(u => u.EpisodeTime > Convert.ToDateTime(condition) && u.IsDelete == false);
                        } break;
                    case "EndDate":
                        {
                            condition = nvcParam[key];
                            predicate = predicate.And(u => u.EpisodeTime < Convert.ToDateTime(condition) && u.IsDelete == false);
                        } break;
                }
            }

            // startIndex is a row offset into the newest-first list.
            return GetAllLessons().Where(predicate).Skip(startIndex).Take(pageSize).ToList();
        }


        public string GetLessonSeriesNameByAttValId(int attValId, string attCatId)
        {
            // The attribute is identified by both the value id and the category id.
            IEnumerable<Attribute> result = m_DataContext.Attributes.Where(s => s.attValId == attValId && s.attCatId == attCatId);
            try
            {
                // No match makes SingleOrDefault return null, and reading from it throws. Two
                // matches make SingleOrDefault throw. The catch turns both cases into an empty
                // string.
                return result.SingleOrDefault().attValDescription;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }


        public Lesson GetLessonObjectByLessonId(string lessonId)
        {
            IEnumerable<Lesson> le = m_DataContext.Lessons.Where(le1 => le1.LessonId == lessonId && le1.IsDelete == false);
            // Returns null when no non-deleted lesson has this id. SingleOrDefault throws if the
            // id occurs more than once.
            return le.SingleOrDefault();
        }

        #endregion

        #region 内部方法


        /// <summary>
        /// 获取最新一个带有直播的课程
        /// </summary>
        /// <returns></returns>
        public Lesson GetLastestLesson()
        {
            // Considers only lessons with a non-empty OnLineUrl and takes the one with the latest
            // EpisodeTime. First throws when no such lesson exists.
            IEnumerable<Lesson> results = m_DataContext.Lessons.Where(l => l.OnLineUrl.Length != 0 && l.IsDelete == false).OrderByDescending(l => l.EpisodeTime);
            return results.First();
        }


        /// <summary>
        /// 根据LessonId返回课程信息
        /// </summary>
        /// <param name="LessonId"></param>
        /// <returns></returns>
        public Lesson GetLessonByLessonId(string LessonId)
        {
            IEnumerable<Lesson> results = m_DataContext.Lessons.Where(l => l.LessonId == LessonId && l.IsDelete == false);
            // Runs the query twice, once to count and once to fetch, and returns null for a
            // missing or deleted lesson.
            if (results.Count() == 0)
            {
                return null;
            }
            return results.First();
        }


        /// <summary>
        /// 根据LessonId返回课程在所有课程中的序号
        /// </summary>
        /// <param name="LessonId"></param>
        /// <returns></returns>
        public int GetLessonIndexByLessonId(string LessonId)
        {
            // Returns the 1-based position of the lesson in the newest-first list of non-deleted
            // lessons, for example 3 for the third newest. It returns 0 when the id is not found.
            IEnumerable<Lesson> results = m_DataContext.Lessons.Where(l => l.IsDelete == false).OrderByDescending(l => l.EpisodeTime);
            foreach (Lesson les in results)
            {
                if (les.LessonId == LessonId)
                {
                    return results.ToList().IndexOf(les) + 1;
                }
            }
            return 0;
        }


        /// <summary>
        /// 获取某产品
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public string GetLessonProductByLessonId(string Id)
        {
            string product;
            try
            {
                // Takes the lesson's ProductsAttValId and finds the attribute with that value id
                // in the "Products" category. When no such row exists, First throws and the method
                // returns an empty string.
                product = m_DataContext.Attributes.Where(p => p.attValId == m_DataContext.Lessons.Where(l => l.LessonId.Equals(Id) && l.IsDelete == false).Select(l => l.ProductsAttValId).First())
                         .Where(p => p.attCatDescription.Equals("Products")).Select(p => p.attValDescription).First();
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return product;
        }


        public string GetLessonSeriesByLessonId(string Id)
        {
            string tmp;
            try
            {
                // Same lookup as GetLessonProductByLessonId, but it uses SeriesAttValId and the
                // "Series" category, and it returns null rather than an empty string when nothing
                // matches.
                tmp = (from p in m_DataContext.Attributes
                       where (p.attValId == (from l in m_DataContext.Lessons
                                             where l.LessonId.Equals(Id) && l.IsDelete == false
                                             select l.SeriesAttValId).First())
                           && p.attCatDescription.Equals("Series")
                       select p.attValDescription).First();
            }
            catch
            {
                return null;
            }

            return tmp;
        }


        public List<Lesson> GetOtherLessonsInSeriesByLessonId(string ID)
        {
            List<Lesson> les;

            try
            {
                // The result includes the lesson itself, sorted by name. Empty when the lesson is
                // missing or deleted: First() in the subquery becomes a NULL in SQL, not a throw.
                les = (
                    from ls in m_DataContext.Lessons
                    where (ls.SeriesAttValId == (
                            from l in m_DataContext.Lessons
                            where l.LessonId.Equals(ID) && l.IsDelete == false
                            select l.SeriesAttValId
                        ).First())
                        && (ls.IsDelete == false)
                    orderby ls.LessonName
                    select ls
                    ).ToList();
            }
            catch
            {
                // Any query failure gives null, which differs from the empty list returned when
                // the lesson is simply not found.
                return null;
            }

            return les;
        }


        /// <summary>
        /// 返回所有老师
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllTrainers()
        {
            // Only non-deleted lessons contribute speakers.
            IEnumerable<Lesson> results = m_DataContext.Lessons.Where(ls => ls.IsDelete == false);

            List<string> trainers = new List<string>();
            // The "全部" entry comes first and is the sentinel that the Trainer filter skips.
            trainers.Add("全部");
            foreach (Lesson l in results)
            {
                // Adds one entry per lesson with no de-duplication, so a speaker appears once for
                // each lesson, and null speakers are kept.
                trainers.Add(l.Speaker);
            }
            return trainers;
        }


        public SortedDictionary<string, string> GetAllSeries()
        {
            //这个函数实际上是根据"Series"属性（60301）得到所有系列
            IEnumerable<Attribute> results = m_DataContext.Attributes.Where(s => s.attCatId == "60301").OrderByDescending(s => s.attValDescription);
            // The dictionary keeps its keys sorted ascending by description, so the descending
            // order of the query does not carry over. Two attributes with the same description
            // make Add throw ArgumentException.
            SortedDictionary<string, string> series = new SortedDictionary<string, string>();
            foreach (Attribute a in results)
            {
                // The key is the series name and the value is its attValId as a string.
                series.Add(a.attValDescription.ToString(), a.attValId.ToString());
            }
            return series;
        }


        public List<Visited> GetTest()
        {
            // The user ids are fixed in the code; the method reads only the visits of these two
            // users.
            string[] userIds = new string[] { "c180360bef7a4ffe5b514285aba649e3", "376b26ac1c1bed4211fcc236e58df1e9" };
            // The query starts from a local array, so it runs in memory: the Visiteds table is
            // enumerated once for each id and filtered on the client.
            var uq = from f in userIds
                     from ua in m_DataContext.Visiteds
                     select new { f, ua };
            var uqr = from f in uq
                      where f.ua.UserId == f.f
                      select f.ua;

            var o = from x in uqr.OrderBy(u => u.LessonId)
                    select x;

            // Duplicates are removed with VisitedObjComparer after the rows are ordered by
            // LessonId.
            var distinct = o.Distinct(new VisitedObjComparer());

            // GroupBy keeps the order in which each user first appears and keeps the element order
            // inside each group. The flattened list therefore has each user's rows together,
            // sorted by LessonId.
            var result = from x in distinct
                         group x by x.UserId;

            List<Visited> visiteds = new List<Visited>();

            foreach (var group in result)
            {
                foreach (var element in group)
                {
                    visiteds.Add(element);
                }
            }
            return visiteds;
        }

        #endregion
    }
}

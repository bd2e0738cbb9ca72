/*
 * Collapses visit records to one per user and lesson pair, for example when Distinct is applied to
 * a list of visits.
 */
using System.Collections.Generic;

namespace LorveRel.Application.WebCast
{
    /// <summary>
    /// 同一用户对同一课程的访问记录视为相同
    /// </summary>
    public class VisitedObjComparer : IEqualityComparer<Visited>
    {
        public bool Equals(Visited x, Visited y)
        {
            return x.UserId == y.UserId && x.LessonId == y.LessonId;
        }

        public int GetHashCode(Visited obj)
        {
            // Joining both keys keeps the hash in step with Equals; UserId "u1" and LessonId 7
            // hash as "u1@7".
            return (obj.UserId + "@" + obj.LessonId).GetHashCode();
        }
    }
}

/*
 * Lets Distinct, HashSet and similar set operations treat separately loaded Vote objects with the
 * same VoteId as one vote, ignoring every other column.
 */
using System.Collections.Generic;

namespace LorveRel.Application.Vote
{
    /// <summary>
    /// 按 VoteId 判断两个投票是否相同
    /// </summary>
    public class VoteComparer : IEqualityComparer<Vote>
    {
        public bool Equals(Vote x, Vote y)
        {
            return x.VoteId == y.VoteId;
        }

        public int GetHashCode(Vote obj)
        {
            return obj.VoteId.GetHashCode();
        }
    }
}

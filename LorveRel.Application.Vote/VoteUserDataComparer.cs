/*
 * Lets Distinct and similar set operations keep one entry per UserId, whatever the FullName or
 * VoteDateTime of the duplicates.
 */
using System.Collections.Generic;

namespace LorveRel.Application.Vote
{
    /// <summary>
    /// 按 UserId 判断两个参与者是否相同
    /// </summary>
    public class VoteUserDataComparer : IEqualityComparer<VoteUserData>
    {
        public bool Equals(VoteUserData x, VoteUserData y)
        {
            return x.UserId == y.UserId;
        }

        public int GetHashCode(VoteUserData obj)
        {
            // Equal UserId strings give equal hashes, so this agrees with Equals.
            return obj.UserId.GetHashCode();
        }
    }
}

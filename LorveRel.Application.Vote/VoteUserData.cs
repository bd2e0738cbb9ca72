/*
 * Plain holder with no logic; unlike User_Vote.VoteDateTime, its VoteDateTime cannot be null.
 */
using System;

namespace LorveRel.Application.Vote
{
    /// <summary>
    /// 参与投票的用户及其投票时间
    /// </summary>
    public class VoteUserData
    {
        public DateTime VoteDateTime { get; set; }

        public string FullName { get; set; }

        public string UserId { get; set; }
    }
}

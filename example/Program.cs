/*
 * Runs the sample scenario on freshly created databases. Two members register and become friends,
 * one sends the other a message and starts a vote, and then both feeds and the second member's
 * unread count are printed. Host.SignIn replaces the current request and its session, so the
 * acting member is signed in before each step.
 */
using System;
using System.Web;
using LorveRel.BusinessRules;

namespace LorveRel.Example
{
    /// <summary>
    /// Two members register, become friends, write to each other and start a vote; then each
    /// member's feed and the second member's unread message count are printed.
    /// Usage: LorveRel.Example.exe [name1 name2]
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                // Names default when not given; the ids are new 32-character Guids, so each run
                // uses new members.
                string name1 = args.Length > 0 ? args[0] : "陈华";
                string name2 = args.Length > 1 ? args[1] : "王明";
                string id1 = Guid.NewGuid().ToString("N");
                string id2 = Guid.NewGuid().ToString("N");
                // Drops and recreates the databases, so each run starts from the seed rows alone.
                Host.Start();

                Host.SignIn(id1);
                UserRules.Instance.InsertUserBasicInfo(name1, "first@mail.example", true, new DateTime(1980, 5, 1), "C#", "");
                Host.SignIn(id2);
                UserRules.Instance.InsertUserBasicInfo(name2, "second@mail.example", false, new DateTime(1982, 7, 1), "SQL", "");

                Host.SignIn(id1);
                FriendRules.Instance.AddFriend(id1, id2, "可以和你交个朋友么？");
                Host.SignIn(id2);
                FriendRules.Instance.AcceptFriend(id1, id2);

                Host.SignIn(id1);
                MessageRules.Instance.SendMessage(new string[] { name2 }, "你好，" + name2);
                LorveRel.Application.Vote.BusinessRules votes = LorveRel.Application.Vote.BusinessRules.Instance;
                int voteId = votes.AddVote(id1, "周末的技术沙龙", "选一个主题", 1, DateTime.Now.AddDays(7));
                votes.AddItemForVote(voteId, "LINQ");
                votes.AddItemForVote(voteId, "WCF");

                foreach (string id in new string[] { id1, id2 })
                {
                    foreach (object track in (System.Collections.IEnumerable)TrackRules.Instance.GetTrackByUserId(id, 10))
                    {
                        // Feed text is stored HTML-encoded, so it is decoded for the console.
                        Console.WriteLine(HttpUtility.HtmlDecode(track.ToString()));
                    }
                }
                // The unread count is for the signed-in member, so id2 is signed in again.
                Host.SignIn(id2);
                Console.WriteLine("{0} has {1} unread message(s).", name2, MessageRules.Instance.GetCurrentUserMessageCount());
                return 0;
            }
            catch (Exception e)
            {
                // Any failure is printed and gives exit code 1; success returns 0.
                Console.Error.WriteLine(e);
                return 1;
            }
        }
    }
}

/*
 * Tests MessageRules for private messages, replies and sessions, and ApiHelper for system
 * messages, on members registered for each test. The rules act for the signed-in member, so the
 * tests switch between senders and receivers with Host.SignIn, and the cleanup signs the
 * unregistered test member back in afterwards. Messages are read straight from the database with
 * Received, in order of MessageId, which is the order they were sent.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Threading;
using LorveRel.BusinessRules;
using LorveRel.Data;
using LorveRel.Example;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// MessageRules: private messages, replies and sessions; system messages sent through ApiHelper.
    /// </summary>
    [TestClass]
    public class MessageTest
    {
        [TestCleanup]
        public void Cleanup()
        {
            Host.SignIn(TestSetup.NewMemberId);
        }

        private static Message[] Received(string userId)
        {
            // Ordering by MessageId lets tests index the messages by when they were sent.
            return LorveRelDataContext.Instance.Messages.Where(m => m.ReceiverId == userId).OrderBy(m => m.MessageId).ToArray();
        }

        [TestMethod]
        public void TestPrivateMessagesAndSessions()
        {
            string a = MemberTest.NewMember("信甲");
            string b = MemberTest.NewMember("信乙");
            string c = MemberTest.NewMember("信丙");
            Host.SignIn(a);
            // The name in the middle belongs to nobody and is skipped; only the two real receivers
            // get a message.
            MessageRules.Instance.SendMessage(new[] { "信乙" + b, "无此人" + a, "信丙" + c }, "你好");
            Message toB = Received(b).Single();
            Assert.AreEqual(a, toB.SenderId);
            // A message that starts a session has its own id as ParentId, and replies share that
            // id.
            Assert.AreEqual(toB.MessageId, toB.ParentId);
            Assert.AreEqual("你好", Received(c).Single().MessageContent);
            Assert.AreEqual(2, MessageRules.Instance.GetCurrentUserSendMessageCount());
            // The two deliveries of the one message come back as a single row on the first page of
            // five.
            Assert.AreEqual(1, MessageRules.Instance.GetCurrentUserSendMessage(1, 5).Count());

            Host.SignIn(b);
            Assert.AreEqual(1, MessageRules.Instance.GetCurrentUserMessageCount());
            Assert.AreEqual(a, MessageRules.Instance.GetReplyReceiverUserId(toB.MessageId.ToString()));
            // Both replies go to a under the session that b's message started.
            MessageRules.Instance.ReplyMessage(a, "回复一", toB.ParentId.ToString());
            MessageRules.Instance.ReplyMessage(a, "回复二", toB.ParentId.ToString());
            Host.SignIn(c);
            MessageRules.Instance.SendMessage(new[] { "信甲" + a }, "另一会话");

            Host.SignIn(a);
            Message[] toA = Received(a);
            // The three unread messages are the two replies and c's message, which opens a second
            // session, so a has two sessions.
            Assert.AreEqual(3, MessageRules.Instance.GetCurrentUserMessageCount());
            Assert.AreEqual(2, MessageRules.Instance.GetCurrentUserMessagesCount());
            Assert.AreEqual(1, MessageRules.Instance.GetCurrentUserMessages(1, 5).Count);
            // The session holds b's message and both replies: 3.
            Assert.AreEqual(3, MessageRules.Instance.GetCurrentUserMessageSessionCount(toA[0].MessageId.ToString()));
            Assert.AreEqual(3, MessageRules.Instance.GetCurrentUserAssMessage(toA[1].MessageId.ToString()).Count());

            // toA[2] is c's message; once it is read, only the two replies stay unread and the
            // message center shows only the session with b.
            MessageRules.Instance.SignReadMessageByMessageId(toA[2].MessageId.ToString());
            Assert.AreEqual(2, MessageRules.Instance.GetCurrentUserMessageCount());
            Assert.AreEqual(toB.ParentId, MessageRules.Instance.GetCurrentUserMessagesForMessageCenter().Single().ParentId);

            MessageRules.Instance.DeleteMessageByMessageId(toA[2].MessageId.ToString());
            Assert.AreEqual(1, MessageRules.Instance.GetCurrentUserMessagesCount());
            // Deleting a session by one of its replies removes every message in it, including the
            // one b received.
            MessageRules.Instance.DeleteSessionMessageByMessageId(toA[0].MessageId.ToString());
            Assert.AreEqual(0, Received(a).Length);
            Assert.AreEqual(0, Received(b).Length);
        }

        [TestMethod]
        public void TestSystemMessages()
        {
            string a = MemberTest.NewMember("系统");
            ApiHelper.Instance.SendSystemMessage("Friend", "Request", a, new[] { "x", "y" });
            ApiHelper.Instance.SendSystemMessage("Club", "Invite", a, new string[0]);
            Message[] messages = Received(a);
            // The module, request type and arguments are joined with "#####", and an empty
            // argument list still leaves the separator after the request type.
            Assert.AreEqual("Friend#####Request#####x#####y", messages[0].MessageContent);
            Assert.AreEqual("Club#####Invite#####", messages[1].MessageContent);
            Assert.AreEqual(1, messages[0].MessageType);
            // A system message has type 1 and no sender.
            Assert.IsNull(messages[0].SenderId);

            Assert.AreEqual(2, MessageRules.Instance.GetCurrentUserSystemMessageCount());
            Assert.AreEqual(2, MessageRules.Instance.GetCurrentUserSystemMessageTotalCount());
            // System messages are not counted among the private unread messages.
            Assert.AreEqual(0, MessageRules.Instance.GetCurrentUserMessageCount());
            Assert.AreEqual(1, MessageRules.Instance.GetCurrentUserSystemMessages(1, 5).Count);

            ApiHelper.Instance.ChangeSystemMessageRequestType(messages[0].MessageId, "Accept");
            // Changing the request type rewrites only the second field and keeps the arguments.
            Assert.AreEqual("Friend#####Accept#####x#####y", MessageRules.Instance.GetMessageObjectByMessageId(messages[0].MessageId).MessageContent);
            MessageRules.Instance.SignReadSystemMessage();
            Assert.AreEqual(0, MessageRules.Instance.GetCurrentUserSystemMessageCount());
            MessageRules.Instance.DeleteCurrentUserSystemMessage();
            Assert.AreEqual(0, MessageRules.Instance.GetCurrentUserSystemMessageTotalCount());
        }

        [TestMethod]
        public void TestRequestsSaveOnlyTheirOwnChanges()
        {
            // Two requests on two threads: the second one's message is saved, not the first one's
            // unsaved edit.
            string a = MemberTest.NewMember("信庚");
            MessageRules.Instance.SendSystemMessage(DateTime.Now, a, "一");
            Message first = Received(a).Single();
            first.MessageContent = "未保存";
            Thread other = new Thread(() => MessageRules.Instance.SendSystemMessage(DateTime.Now, a, "二"));
            other.Start();
            other.Join();
            // Refreshing overwrites the local edit with the stored row, so reading "一" back shows
            // that the other thread's save did not carry this thread's unsaved edit.
            LorveRelDataContext.Instance.Refresh(RefreshMode.OverwriteCurrentValues, first);
            CollectionAssert.AreEqual(new[] { "一", "二" }, Received(a).Select(m => m.MessageContent).ToArray());
        }
    }
}

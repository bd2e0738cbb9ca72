/*
 * Tests the in-process OnlineUsers singleton, which keeps two views in step: lessons per member
 * and members per lesson, together with chat seats that tie a member and a lesson to one
 * connection object. Fresh GUIDs for every member and lesson keep tests apart, since the
 * singleton's state lasts for the whole run. Heartbeat expiry is tested by moving a last beat into
 * the past through reflection on the private dictionary, keyed "userId@lessonId".
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LorveRel.Application.WebCast;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// 网络课程的在线用户与聊天座位（OnlineUsers 是进程内的单例，所以每个测试用自己的课程和用户）
    /// </summary>
    [TestClass]
    public class OnlineUsersTest
    {
        private static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Moves a seat's last heartbeat into the past instead of waiting for it.
        /// </summary>
        private static void Silent(string userId, string lessonId, int seconds)
        {
            Dictionary<string, DateTime> beats = (Dictionary<string, DateTime>)typeof(OnlineUsers)
                .GetField("m_UserOnlineDic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(OnlineUsers.Instance);
            // The key must match the singleton's own "userId@lessonId" form, or a new entry is
            // added instead of the beat being moved.
            beats[userId + "@" + lessonId] = DateTime.Now.AddSeconds(-seconds);
        }

        [TestMethod]
        public void TestAddAndDelete()
        {
            string u1 = NewId(), u2 = NewId(), l1 = NewId(), l2 = NewId();
            OnlineUsers.Instance.Add(u1, l1);
            OnlineUsers.Instance.Add(u2, l1);
            OnlineUsers.Instance.Add(u1, l2);
            // Adding a pair that is already there does not list it twice, and lists keep the order
            // in which entries were added.
            OnlineUsers.Instance.Add(u1, l1);
            CollectionAssert.AreEqual(new[] { u1, u2 }, OnlineUsers.Instance.GetUsersByLessonId(l1));
            CollectionAssert.AreEqual(new[] { l1, l2 }, OnlineUsers.Instance.GetLessonsByUserId(u1));

            // Deleting one pair removes it from both views, while u1 keeps its other lesson.
            OnlineUsers.Instance.Delete(u1, l1);
            CollectionAssert.AreEqual(new[] { u2 }, OnlineUsers.Instance.GetUsersByLessonId(l1));
            CollectionAssert.AreEqual(new[] { l2 }, OnlineUsers.Instance.GetLessonsByUserId(u1));
            // Ids that are not known give empty lists rather than null.
            Assert.AreEqual(0, OnlineUsers.Instance.GetLessonsByUserId(NewId()).Count);
            Assert.AreEqual(0, OnlineUsers.Instance.GetUsersByLessonId(NewId()).Count);
        }

        [TestMethod]
        public void TestChatSeats()
        {
            string u1 = NewId(), u2 = NewId(), lesson = NewId(), other = NewId();
            object c1 = new object(), c2 = new object(), c3 = new object();
            OnlineUsers.LessonUsers seat = new OnlineUsers.LessonUsers(u1, lesson);
            Assert.IsTrue(OnlineUsers.Instance.AddForChat(seat, c1));
            // One connection holds one seat.
            Assert.IsFalse(OnlineUsers.Instance.AddForChat(new OnlineUsers.LessonUsers(u2, lesson), c1));
            // Taking a chat seat also puts the member into the lesson's member list.
            Assert.IsTrue(OnlineUsers.Instance.AddForChat(new OnlineUsers.LessonUsers(u2, lesson), c2));
            CollectionAssert.AreEqual(new[] { u1, u2 }, OnlineUsers.Instance.GetUsersByLessonId(lesson));
            CollectionAssert.AreEqual(new[] { c1, c2 }, OnlineUsers.Instance.GetAllUsersForChat(lesson));
            OnlineUsers.LessonUsers found = OnlineUsers.Instance.GetLessonUsersByClient(c1);
            Assert.AreEqual(u1, found.UserId);
            Assert.AreEqual(lesson, found.LessonId);

            // The same seat reconnects on a new connection: the old one no longer answers.
            Assert.IsTrue(OnlineUsers.Instance.AddForChat(seat, c3));
            // The reconnected seat keeps its place in the chat list, so c3 comes before c2.
            CollectionAssert.AreEqual(new[] { c3, c2 }, OnlineUsers.Instance.GetAllUsersForChat(lesson));
            Assert.IsNull(OnlineUsers.Instance.GetLessonUsersByClient(c1));
            Assert.AreEqual(u1, OnlineUsers.Instance.GetLessonUsersByClient(c3).UserId);

            Assert.IsTrue(OnlineUsers.Instance.IsContentLessonUser(seat));
            // Deleting a seat succeeds once; a second delete of the same seat returns false.
            Assert.IsTrue(OnlineUsers.Instance.DeleteForChat(seat));
            Assert.IsFalse(OnlineUsers.Instance.DeleteForChat(seat));
            Assert.IsFalse(OnlineUsers.Instance.IsContentLessonUser(seat));
            // Deleting the seat also unbinds its connection.
            Assert.IsNull(OnlineUsers.Instance.GetLessonUsersByClient(c3));
            CollectionAssert.AreEqual(new[] { c2 }, OnlineUsers.Instance.GetAllUsersForChat(lesson));

            // A member already in one lesson takes a seat in the chat of another.
            Assert.IsTrue(OnlineUsers.Instance.AddForChat(new OnlineUsers.LessonUsers(u1, other), c1));
            CollectionAssert.AreEqual(new[] { c1 }, OnlineUsers.Instance.GetAllUsersForChat(other));
            // A lesson nobody is in has an empty chat.
            Assert.AreEqual(0, OnlineUsers.Instance.GetAllUsersForChat(NewId()).Count);
        }

        [TestMethod]
        public void TestHeartBeat()
        {
            string u1 = NewId(), u2 = NewId(), u3 = NewId(), lesson = NewId(), other = NewId();
            object c2 = new object();
            // A heartbeat for a lesson the member is not in adds them, which is why u1 is first in
            // the list below.
            OnlineUsers.Instance.HeartBeat(u1, lesson);
            OnlineUsers.Instance.Add(u1, other);
            Assert.IsTrue(OnlineUsers.Instance.AddForChat(new OnlineUsers.LessonUsers(u2, lesson), c2));
            OnlineUsers.Instance.Add(u3, lesson);
            CollectionAssert.AreEqual(new[] { u1, u2, u3 }, OnlineUsers.Instance.GetUsersByLessonId(lesson));

            // Silent for over 12 s: dropped from the lesson beaten for, and from the beater's lessons.
            Silent(u2, lesson, 13);
            // 11 s is inside the limit, so u3 stays.
            Silent(u3, lesson, 11);
            Silent(u1, other, 13);
            // The beat also renews u1's own entry for this lesson while it drops the silent ones.
            OnlineUsers.Instance.HeartBeat(u1, lesson);
            CollectionAssert.AreEqual(new[] { u1, u3 }, OnlineUsers.Instance.GetUsersByLessonId(lesson));
            CollectionAssert.AreEqual(new[] { lesson }, OnlineUsers.Instance.GetLessonsByUserId(u1));

            // The dropped member's seat is gone from both sides, so the connection can join again.
            Assert.IsFalse(OnlineUsers.Instance.IsContentLessonUser(new OnlineUsers.LessonUsers(u2, lesson)));
            Assert.IsNull(OnlineUsers.Instance.GetLessonUsersByClient(c2));
            Assert.IsTrue(OnlineUsers.Instance.AddForChat(new OnlineUsers.LessonUsers(u2, lesson), c2));
            CollectionAssert.AreEqual(new[] { c2 }, OnlineUsers.Instance.GetAllUsersForChat(lesson));
        }
    }
}

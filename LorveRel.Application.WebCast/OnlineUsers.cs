/*
 * Tracks which users are online in which lessons, in one shared instance reached through Instance.
 * Five dictionaries hold the same facts from different sides: lesson to users, user to lessons,
 * the UserId@LessonId pair key to its last heartbeat time, and a two-way map between that key and
 * a chat client object. Add and HeartBeat record presence. HeartBeat also drops pairs that have
 * been silent for more than 12 seconds by calling Delete, which clears the pair from every map,
 * including its client.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorveRel.Application.WebCast
{
    public class OnlineUsers
    {
        /// <summary>
        /// 單例模式
        /// </summary>
        private static OnlineUsers _Instance = null;
        /// <summary>
        /// The instance is created on the first read of this property and then reused, so every
        /// caller shares the same dictionaries.
        /// </summary>
        public static OnlineUsers Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new OnlineUsers();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Key : 以UserId與LessonId的組成的字串
        /// Value : 是同一使用者在不同Lesson過程中的Client物件
        /// </summary>
        private Dictionary<string, object> m_ChatRoomDic = new Dictionary<string, object>();

        /// <summary>
        /// Key : Client物件
        /// Value : 以UserId與LessonId的組成的字串
        /// </summary>
        private Dictionary<object, string> m_ClientDic = new Dictionary<object, string>();

        /// <summary>
        /// Key : lessonId
        /// Value : 一堆userId
        /// </summary>
        private Dictionary<string, List<string>> m_LessonDic = new Dictionary<string, List<string>>();

        /// <summary>
        /// Key : userId
        /// Value : 一堆lessonId
        /// </summary>
        private Dictionary<string, List<string>> m_UserDic = new Dictionary<string, List<string>>();

        /// <summary>
        /// Key : 以UserId與LessonId的組成的字串
        /// Value : HeartBeat時間
        /// </summary>
        private Dictionary<string, DateTime> m_UserOnlineDic = new Dictionary<string, DateTime>();

        /// <summary>
        /// 私有構造器
        /// </summary>
        private OnlineUsers()
        {
        }


        /// <summary>
        /// 增加
        /// </summary>
        public void Add(string UserId, string LessonId)
        {
            // Each branch below checks before inserting, so neither list gains duplicates and a
            // repeated call only refreshes the heartbeat time.
            List<string> User_list;

            /// UserId不一定不同，而且會來回add
            /// 先增加LessonId
            if (m_LessonDic.ContainsKey(LessonId))
            {
                User_list = m_LessonDic[LessonId];
                if (!User_list.Contains(UserId))
                {
                    User_list.Add(UserId);
                    m_LessonDic[LessonId] = User_list;
                }
            }
            else
            {
                User_list = new List<string>();
                User_list.Add(UserId);
                m_LessonDic.Add(LessonId, User_list);
            }
            
            /// 增加UserId
            List<string> Lesson_list;
            if (m_UserDic.ContainsKey(UserId))
            {
                Lesson_list = m_UserDic[UserId];
                if (!Lesson_list.Contains(LessonId))
                {
                    Lesson_list.Add(LessonId);
                    m_UserDic[UserId] = Lesson_list;
                }
            }
            else
            {
                Lesson_list = new List<string>();
                Lesson_list.Add(LessonId);
                m_UserDic.Add(UserId, Lesson_list);
            }

            // The pair key joins the two ids with @, for example user u1 in lesson L7 gives u1@L7,
            // and every other method builds keys the same way.
            string key = UserId + "@" + LessonId;
            if (m_UserOnlineDic.ContainsKey(key))
            {
                m_UserOnlineDic[key] = DateTime.Now;
            }
            else
            {
                m_UserOnlineDic.Add(key, DateTime.Now);
            }
        }
        /// <summary>
        /// 刪除
        /// </summary>
        public void Delete(string UserId, string LessonId)
        {
            List<string> User_list;
            // If the lesson or the user is unknown, the method returns before it touches the
            // heartbeat and chat maps. A list that becomes empty stays in its dictionary.
            if (m_LessonDic.ContainsKey(LessonId))
            {
                User_list = m_LessonDic[LessonId];
                User_list.Remove(UserId);
                m_LessonDic[LessonId] = User_list;
            }
            else
            {
                return;
            }

            List<string> Lesson_list;
            if (m_UserDic.ContainsKey(UserId))
            {
                Lesson_list = m_UserDic[UserId];
                Lesson_list.Remove(LessonId);
                m_UserDic[UserId] = Lesson_list;
            }
            else
            {
                return;
            }

            string key = UserId + "@" + LessonId;
            if (m_UserOnlineDic.ContainsKey(key))
            {
                m_UserOnlineDic.Remove(key);
            }

            // The client is removed from both directions of the two-way map, so
            // GetLessonUsersByClient no longer resolves it.
            if (m_ChatRoomDic.ContainsKey(key))
            {
                m_ClientDic.Remove(m_ChatRoomDic[key]);
                m_ChatRoomDic.Remove(key);
            }

        }

        /// <summary>
        /// 透過UserId來取得這個User在線上的所有Lesson
        /// </summary>
        public List<string> GetLessonsByUserId(string userId)
        {
            // The stored list itself is returned, so a caller that changes it changes this
            // object's state. An unknown id gets a new empty list instead.
            if (m_UserDic.ContainsKey(userId))
            {
                return m_UserDic[userId];
            }
            else return new List<string>();
        }
  
        /// <summary>
        /// 透過LessonId來取得這個Lesson上線的所有Users
        /// </summary>
        public List<string> GetUsersByLessonId(string lessonId)
        {
            if (m_LessonDic.ContainsKey(lessonId))
            {
                return m_LessonDic[lessonId];
            }
            else return new List<string>();
        }

        /// <summary>
        /// Binds a client object to a user-lesson pair and reports whether it did. It returns false
        /// whenever obj is already bound to any pair, because both success branches require obj to
        /// be absent from m_ClientDic.
        /// </summary>
        public bool AddForChat(LessonUsers lu, object obj)
        {
            string key = lu.UserId + "@" + lu.LessonId;

            if (!m_ChatRoomDic.ContainsKey(key) && !m_ClientDic.ContainsKey(obj))
            {
                m_ChatRoomDic.Add(key, obj);
                m_ClientDic.Add(obj, key);
                // Add runs only when the user is not tracked in this lesson yet.
                if (!GetLessonsByUserId(lu.UserId).Contains(lu.LessonId))
                {
                    this.Add(lu.UserId, lu.LessonId);
                }
                return true;
            }
            else if (m_ChatRoomDic.ContainsKey(key) && !m_ClientDic.ContainsKey(obj))
            {
                // The pair already has a client, so the new one replaces it. The loop finds the
                // old client as the first m_ClientDic entry whose value is this key and removes it
                // before the new reverse entry is added.
                m_ChatRoomDic[key] = obj;

                List<object> clients = m_ClientDic.Keys.ToList();
                
                for (int i = 0; i < clients.Count; i++)
                {
                    if (m_ClientDic[clients[i]] == key)
                    {
                        m_ClientDic.Remove(clients[i]);
                        break;
                    }
                }

                m_ClientDic.Add(obj, key);
                if (!GetLessonsByUserId(lu.UserId).Contains(lu.LessonId))
                {
                    this.Add(lu.UserId, lu.LessonId);
                }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Unbinds the pair's client from the two chat maps only. The user stays in the lesson,
        /// user and heartbeat maps.
        /// </summary>
        public bool DeleteForChat(LessonUsers lu)
        {
            string key = lu.UserId + "@" + lu.LessonId;

            if (m_ChatRoomDic.ContainsKey(key) && m_ClientDic.ContainsValue(key))
            {
                object obj = m_ChatRoomDic[key];
                m_ChatRoomDic.Remove(key);
                m_ClientDic.Remove(obj);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Users of the lesson with no bound client are skipped, and an unknown lesson yields an
        /// empty list.
        /// </summary>
        public List<object> GetAllUsersForChat(string LessonId)
        {
            List<string> userIds = GetUsersByLessonId(LessonId);
            List<object> ReturnList = new List<object>();

            for (int i = 0; i < userIds.Count; i++)
            {
                string key = userIds[i] + "@" + LessonId;
                if (m_ChatRoomDic.ContainsKey(key))
                {
                    ReturnList.Add(m_ChatRoomDic[key]);
                }
            }
            return ReturnList;
        }
        public LessonUsers GetLessonUsersByClient(object obj)
        {
            if (!m_ClientDic.ContainsKey(obj))
            {
                return null;
            }
            else
            {
                string key = m_ClientDic[obj];
                // The key is split at the first @: for u1@L7 the index is 2, which gives u1, and
                // the length 5 - 2 - 1 = 2 gives L7.
                int index = key.IndexOf("@");
                string userId = key.Substring(0, index);
                string lessonId = key.Substring(index + 1, key.Length - index - 1);
                return new LessonUsers(userId, lessonId);
            }
        }
        public bool IsContentLessonUser(LessonUsers lu)
        {
            string key = lu.UserId + "@" + lu.LessonId;

            // Only a bound chat client counts here; heartbeat presence alone does not.
            if ( m_ChatRoomDic.ContainsKey(key) )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Holds a user id and a lesson id, used as input and output of the chat methods.
        /// </summary>
        public class LessonUsers
        {
            private string _UserId;
            private string _LessonId;

            public string UserId { get { return _UserId; } set { _UserId = value; } }
            public string LessonId { get { return _LessonId; } set { _LessonId = value; } }
            public LessonUsers(string ui, string li)
            {
                this.UserId = ui;
                this.LessonId = li;
            }

        }
        public void HeartBeat(string UserId, string LessonId)
        {
            string key;
            key = UserId + "@" + LessonId;
            if (m_UserOnlineDic.ContainsKey(key))
            {
                m_UserOnlineDic[key] = DateTime.Now;
            }
            else
            {
                // Add also stamps the time, so after this step the lesson and user entries read
                // below exist.
                this.Add(UserId, LessonId);
            }

            List<string> uList = m_LessonDic[LessonId];
            // The loop runs backwards because Delete removes entries from this same stored list,
            // and a forward loop would then skip the element after each removal.
            for (int i = uList.Count - 1; i >= 0; i--)
            {
                string u = uList[i];
                key = u + "@" + LessonId;
                if (m_UserOnlineDic.ContainsKey(key))
                {
                    // A pair is stale once more than 12 seconds have passed. With the last beat at
                    // t=0 and now at t=13, 12 < 13, so the pair is deleted. At exactly t=12 it
                    // survives, because the test is strict.
                    if (m_UserOnlineDic[key].AddSeconds(12) < System.DateTime.Now)
                    {
                        this.Delete(u, LessonId);
                    }
                }
            }

            // The second sweep clears this user's stale presence in other lessons, even when
            // nobody sends a heartbeat in those lessons.
            List<string> lList = m_UserDic[UserId];
            for (int i = lList.Count - 1; i >= 0; i--)
            {
                string l = lList[i];
                key = UserId + "@" + l;
                if (m_UserOnlineDic.ContainsKey(key))
                {
                    if (m_UserOnlineDic[key].AddSeconds(12) < System.DateTime.Now)
                    {
                        this.Delete(UserId, l);
                    }
                }
            }
        }

    }
}

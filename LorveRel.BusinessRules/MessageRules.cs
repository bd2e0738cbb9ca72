/*
 * Reads and writes rows of the Messages table for the current user, where MessageType 0 marks
 * private messages and 1 marks system messages. A private conversation is the set of rows that
 * share one ParentId: a new message takes its own MessageId as ParentId, and replies copy it.
 * Every query and write goes through m_DataContext, and the current user comes from
 * UserRules.Instance.GetCurrentUserId(). Deletes and reads by id all go through
 * GetMessageObjectByMessageId. Writes call SubmitChanges themselves, so a caller does not need to
 * save afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using LorveRel.Data;
using System.Linq.Expressions;

namespace LorveRel.BusinessRules
{
    /// <summary>
    /// 站内信业务逻辑类，注意业务逻辑没有任何状态
    /// b.MessageType == 0：私信；c.MessageType == 1：系统消息
    /// </summary>
    public class MessageRules
    {
        /// <summary>
        /// Context set through m_DataContext; while it is null, every member uses the shared
        /// LorveRelDataContext.Instance instead.
        /// </summary>
        private LorveRelDataContext DataContext;
        /// <summary>
        /// The setter changes the context for the single shared Instance, so an assignment affects
        /// every later caller of MessageRules until it is set again or reset to null.
        /// </summary>
        public LorveRelDataContext m_DataContext { get { return this.DataContext ?? Data.LorveRelDataContext.Instance; } set { this.DataContext = value; } }

        /// <summary>
        /// Only instance, because the constructor is private; all callers share it and its
        /// m_DataContext.
        /// </summary>
        public static MessageRules Instance = new MessageRules();

        private MessageRules() { }

        /// <summary>
        /// 获取当前用户私信接收未读数量
        /// </summary>
        /// <returns></returns>
        public int GetCurrentUserMessageCount()
        {
            // Counts only private messages (type 0) received by the current user and still unread.
            return m_DataContext.Messages
                .Where(c => c.ReceiverId == UserRules.Instance.GetCurrentUserId() &&
                         c.MessageType == 0 && c.IsRead == false)
                .Count();
        }

        /// <summary>
        /// 获取当前用户系统消息未读条数
        /// </summary>
        /// <returns></returns>
        public int GetCurrentUserSystemMessageCount()
        {
            // Same unread count as above, but for system messages (type 1).
            return m_DataContext.Messages
                .Where(c => c.ReceiverId == UserRules.Instance.GetCurrentUserId() &&
                         c.MessageType == 1 && c.IsRead == false)
                .Count();
        }

        /// <summary>
        /// 获取当前用户私信发送数量
        /// </summary>
        /// <returns></returns>
        public int GetCurrentUserSendMessageCount()
        {
            var result =
                   from b in m_DataContext.Messages 
                   where b.SenderId == UserRules.Instance.GetCurrentUserId() && b.MessageType == 0
                   orderby b.SendDateTime
                   select b;

            return result.Count();
        }

        /// <summary>
        /// 获取当前用户私信发送内容
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Message> GetCurrentUserSendMessage(int beginId, int pageSize)
        {
            // beginId is the number of rows to skip, not a message id; for example beginId 20 and
            // pageSize 10 give the 21st to 30th sent messages, newest first. The query stays
            // deferred until the caller enumerates it.
            return
                  (from b in m_DataContext.Messages
                   where b.SenderId == UserRules.Instance.GetCurrentUserId() && b.MessageType == 0
                   orderby b.SendDateTime descending
                   select b).Skip(beginId).Take(pageSize);
        }

        /// <summary>
        /// 获取当前用户私信消息会话数量
        /// </summary>
        /// <returns></returns>
        public int GetCurrentUserMessagesCount()
        {
            // Groups received private messages by ParentId, so each group is one conversation.
            var result = from c in m_DataContext.Messages
                         where (c.ReceiverId == UserRules.Instance.GetCurrentUserId() && c.MessageType == 0)
                         orderby c.SendDateTime descending
                         group c by c.ParentId into g
                         select g;

            List<Message> list = new List<Message>();

            foreach (var item in result)
            {
                list.Add(item.First());
            }
            // One representative message is kept per conversation, so the count equals the number
            // of distinct ParentId values among received private messages.
            return list.Reverse<Message>().ToList<Message>().Count;

        }

        /// <summary>
        /// 获取当前用户私信消息列表
        /// </summary>
        /// <returns></returns>
        public List<Message> GetCurrentUserMessages(int beginId, int pageSize)
        {
            // Same grouping as GetCurrentUserMessagesCount, so its count matches the number of
            // rows this method can page through.
            var result = from c in m_DataContext.Messages
                         where (c.ReceiverId == UserRules.Instance.GetCurrentUserId() && c.MessageType == 0)
                         orderby c.SendDateTime descending
                         group c by c.ParentId into g
                         select g;

            List<Message> list = new List<Message>();

            // Enumerating the groups runs the query; from here on the list, reversal and paging
            // happen in memory.
            foreach (var item in result)
            {
                // Takes the first element of each ParentId group as that conversation's entry in
                // the list.
                list.Add(item.First());
            }
            // The list order is reversed before paging; Skip and Take use beginId as a row offset,
            // as in GetCurrentUserSendMessage.
            return list.Reverse<Message>().Skip(beginId).Take(pageSize).ToList();

        }

        /// <summary>
        /// 获取当前用户私信消息 - 私信中心消息预览
        /// </summary>
        /// <returns></returns>
        public List<Message> GetCurrentUserMessagesForMessageCenter()
        {
            // Like GetCurrentUserMessages but restricted to unread messages, with no reversal or
            // paging, so every conversation with an unread received message appears once.
            var result = from c in m_DataContext.Messages
                         where (c.ReceiverId == UserRules.Instance.GetCurrentUserId() && c.MessageType == 0 && c.IsRead == false)
                         orderby c.SendDateTime descending
                         group c by c.ParentId into g
                         select g;

            List<Message> list = new List<Message>();

            foreach (var item in result)
            {
                list.Add(item.First());
            }
            return list;

        }

        /// <summary>
        /// 获取総系統消息数量
        /// </summary>
        /// <returns></returns>
        public int GetCurrentUserSystemMessageTotalCount()
        {
            var result =
                   from b in m_DataContext.Messages
                   where b.ReceiverId == UserRules.Instance.GetCurrentUserId() && b.MessageType == 1
                   orderby b.SendDateTime descending
                   select b;

            return result.Count();
        }

        /// <summary>
        /// 獲取登錄用戶系統消息通知
        /// </summary>
        /// <returns></returns>
        public List<Message> GetCurrentUserSystemMessages()
        {
            var result =
                   from b in m_DataContext.Messages
                   where b.ReceiverId == UserRules.Instance.GetCurrentUserId() && b.MessageType == 1
                   orderby b.SendDateTime descending
                   select b;

            // Loads all system messages of the current user, newest first; SignReadSystemMessage
            // and DeleteCurrentUserSystemMessage both start from this list.
            return result.ToList();
        }

        /// <summary>
        /// 獲取登錄用戶系統消息通知
        /// </summary>
        /// <returns></returns>
        public List<Message> GetCurrentUserSystemMessages(int beginId, int pageSize)
        {
            var result =
                  (from m in m_DataContext.Messages
                   where m.ReceiverId == UserRules.Instance.GetCurrentUserId() && m.MessageType == 1
                   orderby m.SendDateTime descending
                   select m).Skip(beginId).Take(pageSize);

            // beginId is a row offset here as well, so page n of size p uses beginId = (n - 1) *
            // p.
            return result.ToList();
        }

        /// <summary>
        /// 获取当前用户私信消息列表消息条数
        /// </summary>
        /// <returns></returns>
        public int GetCurrentUserMessageSessionCount(string messageId)
        {
            // int.Parse throws FormatException when messageId is not numeric.
            var result = from c in m_DataContext.Messages
                         where c.MessageId == int.Parse(messageId)
                         select c;
            // msg is null when no message has this id, and reading msg.ParentId then throws
            // NullReferenceException.
            Message msg = GetMessageObjectByMessageId(int.Parse(messageId));

            // Union removes duplicates, so the given message, which normally shares its ParentId,
            // counts once; a root with id 5 and two replies with ParentId 5 gives 3.
            result = result.Union(from c in m_DataContext.Messages
                                  where c.ParentId == msg.ParentId
                                  select c);

            return result.Count();
        }

        /// <summary>
        /// 刪除短消息
        /// </summary>
        /// <param name="messageId"></param>
        public void DeleteMessageByMessageId(string messageId)
        {
            // Parsing, lookup and deletion are saved right away, so each call is its own database
            // round trip.
            int id = int.Parse(messageId);
            Message info = GetMessageObjectByMessageId(id);
            m_DataContext.Messages.DeleteOnSubmit(info);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 標記已讀短消息
        /// </summary>
        /// <param name="messageId"></param>
        public void SignReadMessageByMessageId(string messageId)
        {
            int id = int.Parse(messageId);
            Message info = GetMessageObjectByMessageId(id);
            // The row comes from the tracked context, so setting IsRead marks it changed and the
            // next SubmitChanges writes it.
            info.IsRead = true;
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 標記已讀系統消息
        /// </summary>
        public void SignReadSystemMessage()
        {
            IList<Message> list = GetCurrentUserSystemMessages();
            for (int i = 0; i < list.Count; i++)
            {
                // Looks each message up again by id, which costs one query per system message
                // before the single save below.
                Message info = GetMessageObjectByMessageId(list[i].MessageId);
                info.IsRead = true;
            }
            // One SubmitChanges saves the IsRead change of every system message in the list.
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 刪除系統消息
        /// </summary>
        public void DeleteCurrentUserSystemMessage()
        {
            var result = GetCurrentUserSystemMessages();
            foreach (Message info in result)
            {
                // Each deletion calls SubmitChanges separately, so if one fails, the messages
                // already deleted stay deleted.
                DeleteMessageByMessageId(info.MessageId.ToString());
            }
        }

        /// <summary>
        /// 根據短消息編號獲取短消息對象
        /// </summary>
        /// <param name="messageId"></param>
        /// <returns></returns>
        public Message GetMessageObjectByMessageId(int messageId)
        {
            // Runs a Count query and then a First query; returns null rather than throwing when
            // the id does not exist.
            var result = m_DataContext.Messages
                            .Where(c => c.MessageId == messageId);
            if (result.Count() > 0)
            {
                return result.First();
            }
            else
                return null;
        }

        /// <summary>
        /// 修改消息請求類型
        /// </summary>
        /// <param name="messageId"></param>
        /// <param name="targetType"></param>
        public void ChangeSystemMessageRequestType(int messageId,  string targetType)
        {
            Message msg = GetMessageObjectByMessageId(messageId);
            string input = msg.MessageContent;
            // Content is treated as fields joined by "#####"; it needs at least one separator,
            // otherwise output[1] throws IndexOutOfRangeException and nothing is saved.
            string[] output = input.Split(new string[] { "#####" }, StringSplitOptions.None);//使用分隔符
            // Only the second field is replaced; for example "a#####b#####c" with targetType "x"
            // becomes "a#####x#####c".
            output[1] = targetType;
            StringBuilder sb = new StringBuilder();
            // Rejoins the fields with the same separator, adding it between fields but not after
            // the last one.
            for (int i = 0; i < output.Length; i++)
            {
                sb.Append(output[i]);
                if (i < output.Length - 1)
                {
                    sb.Append("#####");
                }
            }

            msg.MessageContent = sb.ToString();

            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 發送任意短消息
        /// </summary>
        /// <param name="Receiver"></param>
        /// <param name="Content"></param>
        public void SendMessage(string[] Receiver, string Content)
        {
            // Each user name becomes its own message row and its own conversation; the same
            // content goes to every receiver.
            for (int i = 0; i < Receiver.Length; i++)
            {
                Message info = new Message()
                {
                    MessageType = 0,
                    MessageContent = Content,
                    SendDateTime = DateTime.Now,
                    SenderId = UserRules.Instance.GetCurrentUserId(),
                    ReceiverId = UserRules.Instance.GetUserIdByUserName(Receiver[i]),
                    IsRead = false
                };
                // Names that resolve to a null or empty user id are skipped without error, so
                // ["a", "b"] where only "a" resolves inserts one message.
                if (!string.IsNullOrEmpty(info.ReceiverId))
                {
                    m_DataContext.Messages.InsertOnSubmit(info);
                    // Saving inside the loop fills in the new MessageId, which must exist before
                    // it is copied into ParentId.
                    m_DataContext.SubmitChanges();
                    // Makes the message the root of its own conversation; this change is written
                    // by the next iteration's SubmitChanges or by the one after the loop.
                    info.ParentId = info.MessageId;
                }
            }
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 发送系统消息
        /// </summary>
        /// <param name="SendDateTime"></param>
        /// <param name="ReceiverId"></param>
        /// <param name="Content"></param>
        public void SendSystemMessage(DateTime SendDateTime, string ReceiverId, string Content)
        {
            // System messages have no sender and no ParentId, so they never appear in the
            // conversation queries, which group by ParentId.
            Message info = new Message()
            {
                MessageType = 1,//系统消息
                MessageContent = Content,
                SendDateTime = SendDateTime,
                SenderId = null,
                ReceiverId = ReceiverId,
                IsRead = false
            };
            m_DataContext.Messages.InsertOnSubmit(info);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 回复短消息
        /// </summary>
        /// <param name="RecId"></param>
        /// <param name="Content"></param>
        /// <param name="ParentId"></param>
        public void ReplyMessage(string RecId, string Content, string ParentId)
        {
            Message info = new Message()
            {
                MessageType = 0,
                MessageContent = Content,
                SendDateTime = DateTime.Now,
                SenderId = UserRules.Instance.GetCurrentUserId(),
                ReceiverId = RecId,
                IsRead = false,
                ParentId = int.Parse(ParentId)
            };
            m_DataContext.Messages.InsertOnSubmit(info);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 返回查看消息超链接 - 收到的
        /// </summary>
        /// <param name="messageId"></param>
        /// <returns></returns>
        public string ViewReceivedMessageUrl(string messageId)
        {
            // Builds a relative link to the detail page; messageId is appended without encoding.
            return "/Home/ReceiveMessageDetails.aspx?messageid=" + messageId;
        }

        /// <summary>
        /// 收到的短消息的 回复
        /// </summary>
        /// <param name="messageId"></param>
        /// <returns></returns>
        public string ReplyReceivedMessageUrl(string messageId)
        {
            return "/Home/ReceiveMessageDetails.aspx?messageid=" + messageId + "#replyarea";
        }

        /// <summary>
        /// 返回查看消息超链接 - 发出的
        /// </summary>
        /// <param name="messageId"></param>
        /// <returns></returns>
        public string ViewSendMessageUrl(string messageId)
        {
            // Returns the same link as ReplyReceivedMessageUrl, including the #replyarea anchor.
            return "/Home/ReceiveMessageDetails.aspx?messageid=" + messageId + "#replyarea";
        }

        /// <summary>
        /// 獲取登錄用戶相關聯消息 - 短消息
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Message> GetCurrentUserAssMessage(string messageId)
        {

            // Same union as GetCurrentUserMessageSessionCount, but returns the rows instead of
            // their count; the query runs only when the caller enumerates it.
            var result = from c in m_DataContext.Messages
                         where c.MessageId == int.Parse(messageId)
                         select c;
            Message msg = GetMessageObjectByMessageId(int.Parse(messageId));
            result = result.Union(from c in m_DataContext.Messages
                                  where c.ParentId == msg.ParentId
                                  select c);

            return result;
        }

        /// <summary>
        /// 獲取短消息回複接收人編號
        /// </summary>
        /// <param name="messageId"></param>
        /// <returns></returns>
        public string GetReplyReceiverUserId(string messageId)
        {
            var result = from c in m_DataContext.Messages
                         where c.MessageId == int.Parse(messageId)
                         select c;

            // The reply goes back to whoever sent the given message; First throws
            // InvalidOperationException when the id does not exist.
            return result.First().SenderId;
        }

        /// <summary>
        /// 根據短消息編號刪除短消息會話記錄
        /// </summary>
        /// <param name="messageId"></param>
        public void DeleteSessionMessageByMessageId(string messageId)
        {
            int id = int.Parse(messageId);
            Message info = GetMessageObjectByMessageId(id);
            // ParentId.Value throws InvalidOperationException for a message without a ParentId,
            // such as a system message.
            int parentId = info.ParentId.Value;

            // Loads the whole conversation, oldest first, into a list before any deletion, so the
            // deletes below do not change the rows being iterated.
            var result = (from c in m_DataContext.Messages
                         where c.ParentId == parentId
                         orderby c.SendDateTime
                         select c).ToList();
            if (result.Count() == 1)
            {
                DeleteMessageByMessageId(result.ElementAt(0).MessageId.ToString());
            }
            else
            {
                // Deletes from the newest message back to the oldest; each delete looks the row up
                // again and saves on its own.
                for (int i = result.Count() - 1; i >= 0; i--)
                {
                    DeleteMessageByMessageId(result.ElementAt(i).MessageId.ToString());
                }
            }
        }
    }
}

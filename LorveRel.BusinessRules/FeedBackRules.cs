/*
 * Records user feedback in the database. One instance, reached through Instance, builds a Feedback
 * row from the caller's values plus the local time and writes it at once through the context that
 * LorveRelDataContext.Instance returns.
 */
using System;
using System.Data.Linq;
using LorveRel.Data;

namespace LorveRel.BusinessRules
{
    public class FeedBackRules
    {
        private static FeedBackRules _instance = null;

        public static FeedBackRules Instance
        {
            get
            {
                // Created on the first read of Instance; the private constructor leaves this as
                // the only way to get an object.
                if (_instance == null)
                {
                    _instance = new FeedBackRules();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Reads LorveRelDataContext.Instance again on every access rather than keeping its own copy.
        /// </summary>
        public LorveRelDataContext m_DataContext
        {
            get { return LorveRelDataContext.Instance; }
        }


        private FeedBackRules()
        {
        }

        public void InsertFeedBack(short type, string content, string contact, string userId)
        {
            Feedback fbNew = new Feedback
                                 {
                                     FeedbackType = type,
                                     Content = content,
                                     Contact = contact,
                                     UserId = userId,
                                     SubmitDateTime = DateTime.Now
                                 };

            // InsertOnSubmit only queues the row; SubmitChanges then writes it, along with any
            // other change pending on that context.
            m_DataContext.Feedbacks.InsertOnSubmit(fbNew);
            m_DataContext.SubmitChanges();
        }
    }
}

/*
 * Provides one shared InviteRules object, created on first use, whose data context property
 * forwards to the shared LorveRelDataContext instance.
 */
using System.Web;

using LorveRel.Api;
using LorveRel.Data;

namespace LorveRel.BusinessRules {
    public class InviteRules {
        private static InviteRules _instance;

        public static InviteRules Instance {
            get {
                // The first read of Instance creates the object, and every later read returns that
                // same object.
                if (_instance == null) {
                    _instance = new InviteRules();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Holds no context itself; every read returns LorveRelDataContext.Instance.
        /// </summary>
        public LorveRelDataContext m_DataContext {
            get {
                return LorveRelDataContext.Instance;
            }
        }
    }
}

using LorveRel.Api;

namespace LorveRel.Data
{
    public partial class LorveRelDataContext
    {
        [System.ThreadStatic]
        private static LorveRelDataContext m_Instance;

        /// <summary>
        /// The shared data context of the rules, one for each thread (a data context is not
        /// thread-safe), made on first use from the connection string setting.
        /// </summary>
        public static LorveRelDataContext Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new LorveRelDataContext();
                }
                return m_Instance;
            }
        }
    }

    public partial class User
    {
        public UserBasicData ToBasicData()
        {
            return new UserBasicData
            {
                UserId = this.UserId,
                FullName = this.FullName
            };
        }
    }
}

using LorveRel.Api;

namespace LorveRel.Data
{
    public partial class LorveRelDataContext
    {
        private static LorveRelDataContext m_Instance;

        /// <summary>
        /// The shared data context of the rules, made on first use from the connection string setting.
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

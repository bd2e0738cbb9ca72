using System;
using System.Collections.Generic;
using System.Linq;
using LorveRel.Data;

namespace LorveRel.BusinessRules
{
    /// <summary>
    /// 应用程序：Applications 的每一行以程序集名和类名登记一个应用，会员通过 UserApplications 拥有它。
    /// </summary>
    public class ApplicationRules
    {
        public static ApplicationRules Instance = new ApplicationRules();

        private ApplicationRules()
        {
        }

        public LorveRelDataContext m_DataContext
        {
            get { return LorveRelDataContext.Instance; }
        }

        /// <summary>
        /// The member's row for the application whose registered class is the given type; null when
        /// the member does not have it.
        /// </summary>
        public UserApplication GetCurrentUserApplicationByUserIdAndType(string userId, Type source)
        {
            var query = from ua in m_DataContext.UserApplications
                        where ua.UserId == userId
                            && ua.Application.AssemblyName == source.Assembly.GetName().Name
                            && ua.Application.ClassName == source.FullName
                        select ua;
            return query.FirstOrDefault();
        }

        /// <summary>
        /// 新会员注册时默认拥有的应用
        /// </summary>
        public IEnumerable<Application> GetAllDefaultApplication()
        {
            return (from app in m_DataContext.Applications where app.IsDefault select app).ToList();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Reflection;


namespace LorveRel.Api
{
    public class LorveRelAppPool
    {
        private IApiHelper m_ApiHelper = null;
        private Dictionary<string, LorveRelApplication> m_AppPool = new Dictionary<string, LorveRelApplication>();

        public static LorveRelAppPool Instance = new LorveRelAppPool();
        
        private LorveRelAppPool()
        {
        }

        public void SetApiHelper(IApiHelper apiHelper)
        {
            m_ApiHelper = apiHelper;
        }

        public IApiHelper GetApiHelper()
        {
            return m_ApiHelper;
        }

        public LorveRelApplication GetApplication(Type applicationType)
        {
            // Keys on the assembly's full display name, the same as the string overload given that
            // name.
            return GetApplication(applicationType.Assembly.FullName, applicationType.FullName);
        }

        public LorveRelApplication GetApplication(string assemblyName, string className)
        {
            // The key joins assembly and class name with "*", so each pair is created once and
            // then shared. The pool is shared by all requests, so the check and the add are made
            // under one lock.
            string key = assemblyName + "*" + className;
            lock (m_AppPool)
            {
                if (!m_AppPool.ContainsKey(key))
                {
                    ObjectHandle handle = Activator.CreateInstance(assemblyName, className);
                    // If the created object is not an LorveRelApplication, this is null, and that null
                    // is cached too.
                    LorveRelApplication application = handle.Unwrap() as LorveRelApplication;

                    m_AppPool.Add(key, application);
                    return application;
                }
                else
                {
                    return m_AppPool[key];
                }
            }
        }
    }
}

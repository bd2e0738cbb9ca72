/*
 * Read-only lookups over a shared data context: one static instance runs queries against the
 * context's singleton, picking dictionary or technology rows by type text or a technology value by
 * id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LorveRel.Data;

namespace LorveRel.BusinessRules
{
    public class DictionaryRules
    {
        /// <summary>
        /// The constructor is private, so this field is the only instance.
        /// </summary>
        public static DictionaryRules Instance = new DictionaryRules();

        private DictionaryRules()
        {
        }

        public LorveRel.Data.LorveRelDataContext m_DataContext
        {
            get
            {
                return LorveRel.Data.LorveRelDataContext.Instance;
            }
        }

        public IEnumerable<Dictionary> GetObjectTypes(string objecttype)
        {
            // The query runs only when enumerated; both sides are trimmed, so " A " matches "A".
            return from dic in m_DataContext.Dictionaries
                   where dic.ObjectType.ToString().Trim() == objecttype.Trim()
                   select dic;
        }

        public IEnumerable<Technology> GetTechnologies(string technologytype)
        {
            return from tec in m_DataContext.Technologies
                   where tec.TechnologyType.ToString().Trim() == technologytype.Trim()
                   select tec;
        }

        public string GetTechnologyValue(int technologyid)
        {
            var tecs = from tec in m_DataContext.Technologies
                       where tec.TechnologyID == technologyid
                       select tec;

            // Yields null when no row matches and throws if more than one does.
            var tech = tecs.SingleOrDefault();

            return tech != null ? tech.TechnologyValue : null;
        }
    }
}

using System.Web;

namespace LorveRel.BusinessRules
{
    /// <summary>
    /// Per-request objects: the first call in a request keeps the given object in HttpContext.Items,
    /// later calls in the same request get that object back. Outside a request the given object is
    /// returned.
    /// </summary>
    public static class Context
    {
        public static T Get<T>(T instance)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return instance;
            }
            string key = typeof(T).FullName;
            if (context.Items[key] == null)
            {
                context.Items[key] = instance;
            }
            return (T)context.Items[key];
        }
    }
}

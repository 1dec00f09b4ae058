/*
 * Caches lookup lists in the application-wide cache under fixed keys. On a miss, or when the
 * caller asks to reload, it loads them through a short-lived context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;
using HelloWorld.Code.DataAccess;

namespace HelloWorld.Code.Util
{
    public static class CacheManager
    {
        public static IList<UserRole> GetUserRoles(bool reload)
        {
            return Get("UserRoles", reload, context => context.UserRoles.ToList());
        }

        public static IList<ContactReason> GetContactReasons(bool reload)
        {
            return Get("ContactReasons", reload, context => context.ContactReasons.ToList());
        }

        private static IList<T> Get<T>(string key, bool reload, Func<MvcDemoEntities, IList<T>> load)
        {
            var items = HttpRuntime.Cache[key] as IList<T>;
            if (items == null || reload)
            {
                // The load function must materialize the list, as both callers do with ToList,
                // because the context is disposed before the items are cached.
                using (var context = new MvcDemoEntities())
                    items = load(context);
                // The entry expires WebConfigSettings.CachingTime seconds from now, with no
                // sliding; a reload re-inserts the entry and so restarts that window.
                HttpRuntime.Cache.Insert(key, items, null, DateTime.Now.AddSeconds(WebConfigSettings.CachingTime), Cache.NoSlidingExpiration);
            }
            return items;
        }
    }
}

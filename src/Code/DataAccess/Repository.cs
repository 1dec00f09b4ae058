/*
 * A generic repository over one entity set of a caller-supplied context. Lookups and searches
 * query that context. Insert, Update and Delete only change what the context tracks, so the caller
 * who owns the context must call SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Objects;
using System.Linq;
using System.Linq.Expressions;

namespace HelloWorld.Code.DataAccess
{
    public class Repository<T> : IRepository<T> where T : class
    {
        #region Declarations
        protected MvcDemoEntities Context;

        protected ObjectSet<T> ObjectSet;
        #endregion Declarations


        #region Constructor
        public Repository(MvcDemoEntities context)
        {
            Context = context;
            ObjectSet = context.CreateObjectSet<T>();
        }
        #endregion Constructor


        #region Methods
        public T GetById(int id)
        {
            object entity;
            // The key combines the container name, the set name and the first key member, so it
            // fits entities with a single integer key. A missing entity yields null.
            EntityKey key = new EntityKey(Context.DefaultContainerName + "." + ObjectSet.EntitySet.Name, ObjectSet.EntitySet.ElementType.KeyMembers[0].Name, id);
            return Context.TryGetObjectByKey(key, out entity) ? (T)entity : null;
        }

        public void Insert(T entity)
        {
            ObjectSet.AddObject(entity);
        }

        public void Update(T entity)
        {
            ObjectSet.Attach(entity);
            // Marking the whole entity modified means saving writes every column of the attached
            // object.
            Context.ObjectStateManager.ChangeObjectState(entity, EntityState.Modified);
        }

        public void Delete(T entity)
        {
            ObjectSet.DeleteObject(entity);
        }

        public IList<T> Search(Expression<Func<T, bool>> filter, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy, string includeProperties)
        {
            ObjectQuery<T> query = ObjectSet;
            // Names are comma-separated, so "A,B" becomes two Include calls; null or empty
            // includes nothing.
            foreach (string includeProperty in (includeProperties ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                query = query.Include(includeProperty);

            IQueryable<T> result = (filter == null) ? query : query.Where(filter);
            // ToList runs the query here, so callers get loaded results rather than a deferred
            // query.
            return ((orderBy == null) ? result : orderBy(result)).ToList();
        }
        #endregion Methods
    }
}

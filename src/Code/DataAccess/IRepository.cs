/*
 * Contract for per-entity data access: fetch by integer key, queue inserts, updates and deletes,
 * and search with an optional filter, ordering and eager-loaded properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace HelloWorld.Code.DataAccess
{
    public interface IRepository<T> where T : class
    {
        T GetById(int id);
        void Insert(T entity);
        void Update(T entity);
        void Delete(T entity);
        IList<T> Search(Expression<Func<T, bool>> filter, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy, string includeProperties);
    }
}

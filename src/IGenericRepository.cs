/*
 * Declares the repository contract that each entity repository in this namespace implements:
 * queryable access, lookup by int id, insert-or-update, delete and an explicit save.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Linq.Expressions;

namespace Data
{
    interface IGenericRepository<T> where T : class
    {
        IQueryable<T> All { get; }
        IQueryable<T> AllIncluding(params Expression<Func<T, object>>[] includeProperties);
        T Find(int id);
        void InsertOrUpdate(T entity);
        void Delete(int id);
        void Save();

    }
}

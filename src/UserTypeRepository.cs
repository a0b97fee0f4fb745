/*
 * Repository for user types on the same pattern as the other repositories. It keeps one private
 * context with queries over its UserType set. Inserts, updates and deletes are staged, and Save
 * writes them.
 */
namespace Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Linq.Expressions;


    public class UserTypeRepository : IGenericRepository<UserType>, IDisposable
    {

        /// <summary>
        /// Created with the repository and released in Dispose.
        /// </summary>
        MScheduleDBContext context = new MScheduleDBContext(); //inizializzo il contesto


        #region "implementa IGenericRepository"

        public IQueryable<UserType> All
        {
            get
            {
                return context.UserType;


            }

        }


        /// <summary>
        /// Each expression becomes one Include; the query runs only when enumerated.
        /// </summary>
        public IQueryable<UserType> AllIncluding(params Expression<Func<UserType, object>>[] includeProperties)
        {

            IQueryable<UserType> query = context.UserType;


            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;


        }



        /// <summary>
        /// Returns null for a missing id.
        /// </summary>
        public UserType Find(int id)
        {
            return context.UserType.Find(id);
        }



        public void InsertOrUpdate(UserType entity)
        {
            // A zero UserTypeId queues an insert. Otherwise the entity is attached as Modified,
            // overwriting all its columns when Save runs.
            if (entity.UserTypeId == 0)//se l'id non esiste devo inserire
            {
                // New entity
                context.UserType.Add(entity);
            }
            else //se l'id esite allora deve aggiornare
            {
                // Modifico l'entità aggiungendolo al mio context.
                context.Entry(entity).State = EntityState.Modified;
            }
        }

        /// <summary>
        /// A missing id removes nothing. Nothing is removed until Save.
        /// </summary>
        public void Delete(int id)
        {
            var UserType = context.UserType.Find(id);
            if (UserType != null)
                context.UserType.Remove(UserType);
        }

        /// <summary>
        /// Commits every pending insert, update and delete in this context together.
        /// </summary>
        public void Save()
        {
            context.SaveChanges();
        }

        public void Dispose()
        {
            context.Dispose();
        }
        #endregion
    }
}

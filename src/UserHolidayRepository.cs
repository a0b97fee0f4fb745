/*
 * Repository for user holiday rows on the shared pattern, with one private context per instance
 * and queries from its UserHoliday set. Changes from InsertOrUpdate or Delete reach the database
 * only through Save, and disposing the repository disposes the context.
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


    public class UserHolidayRepository : IGenericRepository<UserHoliday>, IDisposable
    {

        /// <summary>
        /// Queries returned by All and AllIncluding stay bound to this context and fail once it is
        /// disposed.
        /// </summary>
        MScheduleDBContext context = new MScheduleDBContext(); //inizializzo il contesto


        #region "implementa IGenericRepository"

        public IQueryable<UserHoliday> All
        {
            get
            {
                return context.UserHoliday;


            }

        }


        /// <summary>
        /// With no arguments this is the same as All.
        /// </summary>
        public IQueryable<UserHoliday> AllIncluding(params Expression<Func<UserHoliday, object>>[] includeProperties)
        {

            IQueryable<UserHoliday> query = context.UserHoliday;


            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;


        }



        /// <summary>
        /// Null when no row has the id.
        /// </summary>
        public UserHoliday Find(int id)
        {
            return context.UserHoliday.Find(id);
        }



        public void InsertOrUpdate(UserHoliday entity)
        {
            // UserHolidayId zero means insert. Any other value attaches the entity as Modified, so
            // Save rewrites all its columns and fails if no row has that key.
            if (entity.UserHolidayId == 0)//se l'id non esiste devo inserire
            {
                // New entity
                context.UserHoliday.Add(entity);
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
            var UserHoliday = context.UserHoliday.Find(id);
            if (UserHoliday != null)
                context.UserHoliday.Remove(UserHoliday);
        }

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

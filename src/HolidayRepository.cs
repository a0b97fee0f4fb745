/*
 * Holiday counterpart of the other repositories. Each instance has one private context and builds
 * its queries from the Holiday set. Changes made by InsertOrUpdate or Delete are written only when
 * Save runs, and there is no async find or save.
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


    public class HolidayRepository : IGenericRepository<Holiday>, IDisposable
    {

        /// <summary>
        /// Disposed by Dispose, so IQueryable results from All must be enumerated before that.
        /// </summary>
        MScheduleDBContext context = new MScheduleDBContext(); //inizializzo il contesto


        #region "implementa IGenericRepository"

        public IQueryable<Holiday> All
        {
            get
            {
                return context.Holiday;


            }

        }


        /// <summary>
        /// Each include expression adds one eager-loaded navigation to the query.
        /// </summary>
        public IQueryable<Holiday> AllIncluding(params Expression<Func<Holiday, object>>[] includeProperties)
        {

            IQueryable<Holiday> query = context.Holiday;


            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;


        }



        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public Holiday Find(int id)
        {
            return context.Holiday.Find(id);
        }



        public void InsertOrUpdate(Holiday entity)
        {
            // A zero id means a new entity, and Add queues an insert. Otherwise the detached
            // entity is attached as Modified, overwriting every column on Save.
            if (entity.HolidayId == 0)//se l'id non esiste devo inserire
            {
                // New entity
                context.Holiday.Add(entity);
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
            var Holiday = context.Holiday.Find(id);
            if (Holiday != null)
                context.Holiday.Remove(Holiday);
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

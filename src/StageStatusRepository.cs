/*
 * Repository over the StageStatus table, following the shared pattern. A private context backs the
 * queries, and InsertOrUpdate chooses insert or update by a zero key. Delete works by id, Save
 * commits, and Dispose releases the context.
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


    public class StageStatusRepository : IGenericRepository<StageStatus>, IDisposable
    {

        /// <summary>
        /// Entities loaded here are tracked only by this instance's context.
        /// </summary>
        MScheduleDBContext context = new MScheduleDBContext(); //inizializzo il contesto


        #region "implementa IGenericRepository"

        public IQueryable<StageStatus> All
        {
            get
            {
                return context.StageStatus;


            }

        }


        /// <summary>
        /// Applies the includes in the given order; the result is still an unexecuted query.
        /// </summary>
        public IQueryable<StageStatus> AllIncluding(params Expression<Func<StageStatus, object>>[] includeProperties)
        {

            IQueryable<StageStatus> query = context.StageStatus;


            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;


        }



        /// <summary>
        /// Checks the context's tracked entities before querying, and returns null for an unknown
        /// id.
        /// </summary>
        public StageStatus Find(int id)
        {
            return context.StageStatus.Find(id);
        }



        public void InsertOrUpdate(StageStatus entity)
        {
            // A zero key adds the entity for insert. A non-zero key attaches it as Modified, so
            // every property is written on Save.
            if (entity.StageStatusId == 0)//se l'id non esiste devo inserire
            {
                // New entity
                context.StageStatus.Add(entity);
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
            var StageStatus = context.StageStatus.Find(id);
            if (StageStatus != null)
                context.StageStatus.Remove(StageStatus);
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

/*
 * Repository for stage busy periods, built like the others on one private context per instance. It
 * stamps AddDate on insert. DeleteAll clears every period of a stage and saves at once, while the
 * other changes stay pending until Save or SaveAsync.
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


    public class StageBusyPeriodRepository : IGenericRepository<StageBusyPeriod>, IDisposable
    {

        /// <summary>
        /// Shared by every method here, so the Save inside DeleteAll also commits any other pending
        /// changes on this context.
        /// </summary>
        MScheduleDBContext context = new MScheduleDBContext(); //inizializzo il contesto


        #region "implementa IGenericRepository"

        public IQueryable<StageBusyPeriod> All
        {
            get
            {
                return context.StageBusyPeriod;


            }

        }


        /// <summary>
        /// Adds one Include per expression. With no expressions it yields the plain set.
        /// </summary>
        public IQueryable<StageBusyPeriod> AllIncluding(params Expression<Func<StageBusyPeriod, object>>[] includeProperties)
        {

            IQueryable<StageBusyPeriod> query = context.StageBusyPeriod;


            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;


        }



        public StageBusyPeriod Find(int id)
        {
            return context.StageBusyPeriod.Find(id);
        }



        public void InsertOrUpdate(StageBusyPeriod entity)
        {
            // AddDate is set only for new periods. An update keeps whatever AddDate the entity
            // carries, because Modified writes every column.
            if (entity.StageBusyPeriodId == 0)//se l'id non esiste devo inserire
            {
                // New entity
                entity.AddDate = DateTime.Now;
                context.StageBusyPeriod.Add(entity);
            }
            else //se l'id esite allora deve aggiornare
            {
                // Modifico l'entità aggiungendolo al mio context.
                context.Entry(entity).State = EntityState.Modified;
            }
        }

        /// <summary>
        /// A missing id removes nothing.
        /// </summary>
        public void Delete(int id)
        {
            var StageBusyPeriod = context.StageBusyPeriod.Find(id);
            if (StageBusyPeriod != null)
                context.StageBusyPeriod.Remove(StageBusyPeriod);
        }


        /// <summary>
        /// Async Find that completes with null for an unknown id.
        /// </summary>
        public System.Threading.Tasks.Task<StageBusyPeriod> FindAsync(int id)
        {
            return context.StageBusyPeriod.FindAsync(id);
        }


        public System.Threading.Tasks.Task<int> SaveAsync()
        {
            return context.SaveChangesAsync();
        }

        public void Save()
        {
            context.SaveChanges();
        }

        /// <summary>
        /// Removes all periods whose ProjectStageId matches, then saves immediately. For a stage
        /// with no periods it only saves other pending changes.
        /// </summary>
        public void DeleteAll(int stageId)
        {
            context.StageBusyPeriod.RemoveRange(context.StageBusyPeriod.Where(x=>x.ProjectStageId == stageId));
             Save();
        }

        public void Dispose()
        {
            context.Dispose();
        }
        #endregion
    }
}

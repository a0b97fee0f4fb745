/*
 * Gives data access to WorkflowStage rows through a database context owned by each repository
 * instance. InsertOrUpdate and Delete only stage changes, and Save or SaveAsync writes them.
 * Dispose releases the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Data
{
    public class WorkflowStageRepository : IGenericRepository<WorkflowStage>, IDisposable
    {
        private MScheduleDBContext context = new MScheduleDBContext();
        public IQueryable<WorkflowStage> All
        {
            get
            {
                return context.WorkflowStage;
            }
        }

        /// <summary>
        /// Each expression adds one Include; with none, the query is the same as All.
        /// </summary>
        public IQueryable<WorkflowStage> AllIncluding(params Expression<Func<WorkflowStage, object>>[] includeProperties)
        {
            
            IQueryable<WorkflowStage> query = context.WorkflowStage;
            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;
        }

        public WorkflowStage Find(int id)
        {
            return context.WorkflowStage.Find(id);
        }

        /// <summary>
        /// A null ShortName is replaced with an empty string before the stage is added or attached,
        /// so stages saved through this method never store null there.
        /// </summary>
        public void InsertOrUpdate(WorkflowStage entity)
        {
            if (entity.ShortName == null)
                entity.ShortName = "";
            // An id of 0 adds the stage as new. Any other id attaches it as Modified, so all
            // columns are written on Save.
            if (entity.WorkflowStageId == 0)
            {
                context.WorkflowStage.Add(entity);
            }
            else
            {
                context.Entry(entity).State = EntityState.Modified;
            }
        }

        /// <summary>
        /// An unknown id removes nothing; the removal is written only on Save or SaveAsync.
        /// </summary>
        public void Delete(int id)
        {
            var WorkflowStage = context.WorkflowStage.Find(id);
            if (WorkflowStage != null)
                context.WorkflowStage.Remove(WorkflowStage);
        }

        public Task<WorkflowStage> FindAsync(int id)
        {
            return context.WorkflowStage.FindAsync(id);
        }

        public Task<int> SaveAsync()
        {
            return context.SaveChangesAsync();
        }

        public void Save()
        {
            context.SaveChanges();
        }

        public void Dispose()
        {
            context.Dispose();
        }
    }
}

/*
 * Gives data access to Workflow rows through a database context owned by each repository instance.
 * InsertOrUpdate and Delete only stage changes, and Save or SaveAsync on the same instance writes
 * them. Dispose releases the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Data
{
    public class WorkflowRepository : IGenericRepository<Workflow>, IDisposable
    {
        private MScheduleDBContext context = new MScheduleDBContext();
        public IQueryable<Workflow> All
        {
            get
            {
                return context.Workflow;
            }
        }

        /// <summary>
        /// Each expression adds one Include, so the named navigation properties load eagerly; with
        /// no arguments this is the same as All.
        /// </summary>
        public IQueryable<Workflow> AllIncluding(params Expression<Func<Workflow, object>>[] includeProperties)
        {
            
            IQueryable<Workflow> query = context.Workflow;
            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;
        }

        public Workflow Find(int id)
        {
            return context.Workflow.Find(id);
        }

        /// <summary>
        /// An id of 0 adds the workflow as new, with no defaults set. Any other id attaches it as
        /// Modified, so every column is written on the next save.
        /// </summary>
        public void InsertOrUpdate(Workflow entity)
        {
            if (entity.WorkflowId == 0)
            {
                context.Workflow.Add(entity);
            }
            else
            {
                context.Entry(entity).State = EntityState.Modified;
            }
        }

        /// <summary>
        /// An unknown id removes nothing; the removal waits for Save or SaveAsync.
        /// </summary>
        public void Delete(int id)
        {
            var Workflow = context.Workflow.Find(id);
            if (Workflow != null)
                context.Workflow.Remove(Workflow);
        }

        public Task<Workflow> FindAsync(int id)
        {
            return context.Workflow.FindAsync(id);
        }

        /// <summary>
        /// Writes all staged changes asynchronously and returns the number of rows affected.
        /// </summary>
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

/*
 * Gives data access to ProjectStatus rows through a database context owned by each repository
 * instance. Changes staged by InsertOrUpdate and Delete are written only when Save runs on the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Linq.Expressions;

namespace Data
{
    public class ProjectStatusRepository : IGenericRepository<ProjectStatus>, IDisposable
    {
        private MScheduleDBContext context = new MScheduleDBContext();
        public IQueryable<ProjectStatus> All
        {
            get
            {
                return context.ProjectStatus;
            }
        }

        /// <summary>
        /// Each expression adds one Include; with none, the result equals All.
        /// </summary>
        public IQueryable<ProjectStatus> AllIncluding(params Expression<Func<ProjectStatus, object>>[] includeProperties)
        {

            IQueryable<ProjectStatus> query = context.ProjectStatus;
            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;
        }

        public ProjectStatus Find(int id)
        {
            return context.ProjectStatus.Find(id);
        }

        /// <summary>
        /// An id of 0 adds the entity as new, with no defaults filled in. Any other id attaches it
        /// as Modified, so all of its columns are written on Save.
        /// </summary>
        public void InsertOrUpdate(ProjectStatus entity)
        {
            if (entity.ProjectStatusId == 0)
            {
                context.ProjectStatus.Add(entity);
            }
            else
            {
                context.Entry(entity).State = EntityState.Modified;
            }
        }

        /// <summary>
        /// Delete only stages the removal; Save writes it. An unknown id removes nothing.
        /// </summary>
        public void Delete(int id)
        {
            var ProjectStatus = context.ProjectStatus.Find(id);
            if (ProjectStatus != null)
                context.ProjectStatus.Remove(ProjectStatus);

        }

        /// <summary>
        /// Writes every change staged in this instance's context, including changes made by
        /// InsertOrUpdate and Delete.
        /// </summary>
        public void Save()
        {
            context.SaveChanges();
        }
        public void Dispose() {
            context.Dispose();
        }
    }
}

/*
 * Gives data access to Project rows through a database context that each repository instance
 * creates for itself and releases in Dispose. InsertOrUpdate and Delete only stage changes in that
 * context. Nothing reaches the database until Save or SaveAsync runs on the same instance.
 * DeleteAll is the exception: it stages the project and its dependent rows for removal and saves
 * them in one call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Data.Entity.Validation;

namespace Data
{
    public class ProjectRepository : IGenericRepository<Project>, IDisposable
    {
        private MScheduleDBContext context = new MScheduleDBContext();
        public IQueryable<Project> All
        {
            get
            {
                return context.Project;
            }
        }

        /// <summary>
        /// Each expression adds one Include to the query, so the navigation properties it names
        /// load with the projects; with no arguments the query equals All.
        /// </summary>
        public IQueryable<Project> AllIncluding(params Expression<Func<Project, object>>[] includeProperties)
        {
            IQueryable<Project> query = context.Project;
            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;
        }

        public Project Find(int id)
        {
            return context.Project.Find(id);
        }

        /// <summary>
        /// An id of 0 marks a new entity. New projects get default version, text, add date and
        /// status 1 before being added. Any other id is attached as Modified, so every mapped
        /// column is written on the next Save.
        /// </summary>
        public void InsertOrUpdate(Project entity)
        {
            entity.LastEditDate = DateTime.Now; 
            if (entity.ProjectId == 0) {
                entity.CurrentStagesVersion = 1;
                entity.CopyEditing = "";
                entity.AddDate = DateTime.Now;
                entity.ProjectStatusId = 1;
                context.Project.Add(entity);
            } else {
                context.Entry(entity).State = EntityState.Modified;
            }
        }


        /// <summary>
        /// An unknown id removes nothing; the removal is written only when Save is called.
        /// </summary>
        public void Delete(int id)
        {
            var Project = context.Project.Find(id);
            if (Project != null)
                context.Project.Remove(Project);
        }

        public Task<Project> FindAsync(int id)
        {
            return context.Project.FindAsync(id);
        }

        public Task<int> SaveAsync()
        {
            return context.SaveChangesAsync();
        }

        public void Save()
        {
            context.SaveChanges();
            
        }

        /// <summary>
        /// Stages the project's busy periods, its stages and the project itself for removal, then
        /// saves them in one SaveChanges. If the project is not found, its busy periods and stages
        /// are still removed.
        /// </summary>
        public void DeleteAll(int recordId)
        {
            var Project = this.Find(recordId);
            context.StageBusyPeriod.RemoveRange(context.StageBusyPeriod.Where(x => x.ProjectStage.ProjectId == recordId));
            context.ProjectStage.RemoveRange(context.ProjectStage.Where(x => x.ProjectId == recordId));
            if (Project != null)
                context.Project.Remove(Project);
            Save();
        }

        public void Dispose()
        {
            if (context != null)
                context.Dispose();
        }


    }
}

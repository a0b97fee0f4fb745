/*
 * Gives data access to ProjectStage rows through a database context owned by each repository
 * instance. InsertOrUpdate and Delete only stage changes, and Save or SaveAsync writes them.
 * ChangeNextStageStatusTo is the exception: it looks up stages, changes the next one and saves it
 * immediately.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Data
{
    public  class ProjectStageRepository : IGenericRepository<ProjectStage>, IDisposable
    {
        private MScheduleDBContext context = new MScheduleDBContext();
        public IQueryable<ProjectStage> All
        {
            get
            {
                return context.ProjectStage;
            }
        }

        public IQueryable<ProjectStage> AllIncluding(params Expression<Func<ProjectStage, object>>[] includeProperties)
        {
            IQueryable<ProjectStage> query = context.ProjectStage;
            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;
        }

        public ProjectStage Find(int id)
        {
            return context.ProjectStage.Find(id);
        }

        /// <summary>
        /// An id of 0 marks a new stage. It gets cleared conflict fields, version 1, current
        /// timestamps and status 1, then is added. Any other id is attached as Modified, so every
        /// column is written on Save.
        /// </summary>
        public void InsertOrUpdate(ProjectStage entity)
        {
            entity.LastEditDate = DateTime.Now; 
            if (entity.ProjectStageId == 0) {
                entity.hasConfilct = false;
                entity.isConflictResolved = false;
                entity.ConflictResolvedDate = DateTime.Now;
                entity.ConflictNote = "";
                entity.CurrentStageVersion = 1;
                entity.AddDate = DateTime.Now;
                entity.LastStatusChange = DateTime.Now;
                entity.StageStatusId = 1;
                context.ProjectStage.Add(entity);
            } else {
                context.Entry(entity).State = EntityState.Modified;
            }
        }
        /// <summary>
        /// Picks the stage with the lowest OrderNum above the given stage in the same project,
        /// skipping stages whose status is 3. It sets that stage's status to statusId, saves it and
        /// returns its id. For example, with stages ordered 1, 2 and 3, where stage 2 has status 3,
        /// a call from stage 1 updates stage 3. Any exception returns 0, such as First finding no
        /// candidate or an unknown stageId.
        /// </summary>
        public int ChangeNextStageStatusTo(int stageId, int statusId) {
            try {
                var thisStage = Find(stageId);
                var nextStage = All.Where(x => x.ProjectId == thisStage.ProjectId && x.StageStatusId != 3).Where(x => x.OrderNum > thisStage.OrderNum).OrderBy(x => x.OrderNum).First();
                if (nextStage != null) {
                    nextStage.StageStatusId = statusId;
                    this.InsertOrUpdate(nextStage);
                    this.Save();
                    return nextStage.ProjectStageId;
                }
            } catch {
                
            }

            return 0;
        }

        /// <summary>
        /// An unknown id removes nothing; Save writes the removal.
        /// </summary>
        public void Delete(int id)
        {
            var stage = context.ProjectStage.Find(id);
            if (stage != null)
                context.ProjectStage.Remove(stage);
        }

        public Task<ProjectStage> FindAsync(int id)
        {
            return context.ProjectStage.FindAsync(id);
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

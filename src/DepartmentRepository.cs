/*
 * Wraps the Department set of one private context. The query properties build deferred queries,
 * the find methods load by key, and InsertOrUpdate and Delete only stage changes. Save or
 * SaveAsync then writes those changes. Disposing the repository disposes its context, so any query
 * taken from All must be enumerated first.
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


    public class DepartmentRepository : IGenericRepository<Department>, IDisposable
    {

        /// <summary>
        /// Each repository instance owns its own context, so entities tracked here are not written
        /// by another repository's Save.
        /// </summary>
        MScheduleDBContext context = new MScheduleDBContext(); //inizializzo il contesto


        #region "implementa IGenericRepository"

        public IQueryable<Department> All
        {
            get
            {
                return context.Department;


            }

        }


        /// <summary>
        /// Chains one Include per expression onto the query. With no expressions it returns the
        /// plain set, the same as All.
        /// </summary>
        public IQueryable<Department> AllIncluding(params Expression<Func<Department, object>>[] includeProperties)
        {

            IQueryable<Department> query = context.Department;


            foreach (var includeProperty in includeProperties)
            {
                query = query.Include(includeProperty);
            }
            return query;


        }



        public Department Find(int id)
        {
            return context.Department.Find(id);
        }



        public void InsertOrUpdate(Department entity)
        {
            // An id of zero marks an unsaved entity and adds it for insert. Any other id attaches
            // the entity as Modified, so Save updates every column.
            if (entity.DepartmentId == 0)//se l'id non esiste devo inserire
            {
                // New entity
                context.Department.Add(entity);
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
            var Department = context.Department.Find(id);
            if (Department != null)
                context.Department.Remove(Department);
        }


        public System.Threading.Tasks.Task<Department> FindAsync(int id)
        {
            return context.Department.FindAsync(id);
        }


        public System.Threading.Tasks.Task<int> SaveAsync()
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
        #endregion
    }
}

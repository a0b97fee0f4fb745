/*
 * Database-first Entity Framework context that exposes one DbSet per mapped table.
 */
namespace Data
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class MSCHEDULEEntities : DbContext
    {
        /// <summary>
        /// The connection and model come from the connection string named MSCHEDULEEntities in the
        /// application's configuration.
        /// </summary>
        public MSCHEDULEEntities()
            : base("name=MSCHEDULEEntities")
        {
        }
    
        /// <summary>
        /// Throws if Entity Framework tries to build the model from code. This forces use of the
        /// mapped model named in the connection string.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<ProjectStatus> ProjectStatus { get; set; }
        public virtual DbSet<StageStatus> StageStatus { get; set; }
        public virtual DbSet<UserType> UserType { get; set; }
        public virtual DbSet<Holiday> Holiday { get; set; }
        public virtual DbSet<User> User { get; set; }
        public virtual DbSet<Workflow> Workflow { get; set; }
        public virtual DbSet<UserHoliday> UserHoliday { get; set; }
        public virtual DbSet<Project> Project { get; set; }
        public virtual DbSet<Department> Department { get; set; }
        public virtual DbSet<ProjectStage> ProjectStage { get; set; }
        public virtual DbSet<WorkflowStage> WorkflowStage { get; set; }
        public virtual DbSet<StageBusyPeriod> StageBusyPeriod { get; set; }
    }
}

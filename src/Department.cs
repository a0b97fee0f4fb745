/*
 * Entity for a department row: its scalar columns plus navigation collections to its users,
 * project stages and workflow stages.
 */
namespace Data
{
    using System.Collections.Generic;
    
    public partial class Department
    {
        /// <summary>
        /// Starts each collection as an empty HashSet, so callers can add related items without
        /// checking for null first.
        /// </summary>
        public Department()
        {
            this.User = new HashSet<User>();
            this.ProjectStage = new HashSet<ProjectStage>();
            this.WorkflowStage = new HashSet<WorkflowStage>();
        }
    
        public int DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentShortName { get; set; }
        public string Color { get; set; }
        public bool ImpactCapacity { get; set; }
    
        public virtual ICollection<User> User { get; set; }
        public virtual ICollection<ProjectStage> ProjectStage { get; set; }
        public virtual ICollection<WorkflowStage> WorkflowStage { get; set; }
    }
}

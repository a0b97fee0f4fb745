/*
 * Lookup entity for a project status name, with the projects that hold that status.
 */
namespace Data
{
    using System.Collections.Generic;
    
    public partial class ProjectStatus
    {
        public ProjectStatus()
        {
            this.Project = new HashSet<Project>();
        }
    
        public int ProjectStatusId { get; set; }
        public string StatusName { get; set; }
    
        public virtual ICollection<Project> Project { get; set; }
    }
}

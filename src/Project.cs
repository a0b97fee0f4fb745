/*
 * Entity for a project row: workflow, owner, status and date columns, plus navigation to its
 * status, user and stages.
 */
namespace Data
{
    using System;
    using System.Collections.Generic;
    
    public partial class Project
    {
        /// <summary>
        /// Starts with an empty stage set, so stages can be added before the first save.
        /// </summary>
        public Project()
        {
            this.ProjectStage = new HashSet<ProjectStage>();
        }
    
        public int ProjectId { get; set; }
        public int ProjectStatusId { get; set; }
        public int WorkflowId { get; set; }
        /// <summary>
        /// CopyWorkflowToProject assigns this user to every new stage of department id 2.
        /// </summary>
        public int UserId { get; set; }
        public string WorkflowName { get; set; }
        public string ProjectName { get; set; }
        public System.DateTime PrinterDate { get; set; }
        public System.DateTime ExFactoryDate { get; set; }
        public string TextUpdate { get; set; }
        public string MapsUpdate { get; set; }
        public string CopyEditing { get; set; }
        public int ProjectDays { get; set; }
        public System.DateTime AddDate { get; set; }
        public System.DateTime LastEditDate { get; set; }
        public int CurrentStagesVersion { get; set; }
        public string ISBN { get; set; }
    
        public virtual ProjectStatus ProjectStatus { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<ProjectStage> ProjectStage { get; set; }
    }
}

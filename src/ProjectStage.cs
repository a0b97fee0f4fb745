/*
 * Entity for one scheduled stage of a project. It is copied from a workflow stage, then tracked
 * for status, dates, conflicts and busy periods.
 */
namespace Data
{
    using System;
    using System.Collections.Generic;
    
    public partial class ProjectStage
    {
        public ProjectStage()
        {
            this.StageBusyPeriod = new HashSet<StageBusyPeriod>();
        }
    
        public int ProjectStageId { get; set; }
        public int ProjectId { get; set; }
        public int WorkflowStageId { get; set; }
        /// <summary>
        /// Nullable. GetBusyUsers filters on the assigned user's department rather than on this
        /// one.
        /// </summary>
        public Nullable<int> DepartmentId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Stages whose status equals the helpers' statusDone value are skipped by every collision
        /// and busy-user query.
        /// </summary>
        public int StageStatusId { get; set; }
        public string StageName { get; set; }
        public string ShortName { get; set; }
        public string Infolist { get; set; }
        public decimal WorkingDays { get; set; }
        public decimal ElapsedTime { get; set; }
        public int OrderNum { get; set; }
        /// <summary>
        /// Collision checks compare StageStartDate with StageEndDate in GetBusyUsers, and with
        /// StageEndWorkingDate in GetStagesCollide.
        /// </summary>
        public System.DateTime StageStartDate { get; set; }
        public System.DateTime StageEndWorkingDate { get; set; }
        public System.DateTime StageEndDate { get; set; }
        public System.DateTime AddDate { get; set; }
        public System.DateTime LastEditDate { get; set; }
        public System.DateTime LastStatusChange { get; set; }
        public string Color { get; set; }
        public string Notes { get; set; }
        public int CurrentStageVersion { get; set; }
        public bool hasConfilct { get; set; }
        public bool isConflictResolved { get; set; }
        public System.DateTime ConflictResolvedDate { get; set; }
        public string ConflictNote { get; set; }
        public bool UserAutoAssign { get; set; }
        /// <summary>
        /// Only stages with this flag set count in the collision queries. GetBusyUsers does not
        /// check it.
        /// </summary>
        public bool ImpactCapacity { get; set; }
        public bool PrinterStage { get; set; }
    
        public virtual Department Department { get; set; }
        public virtual Project Project { get; set; }
        public virtual StageStatus StageStatus { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<StageBusyPeriod> StageBusyPeriod { get; set; }
    }
}

/*
 * Entity for one stage of a workflow. It links to its workflow, an assigned user and a department
 * by id and by navigation property. It also carries names, timing figures, an ordering number, a
 * color and three behavior flags.
 */
namespace Data
{
    public class WorkflowStage
    {
        public int WorkflowStageId { get; set; }
        public int WorkflowId { get; set; }
        public int UserId { get; set; }
        public int DepartmentId { get; set; }
        public string StageName { get; set; }
        public string ShortName { get; set; }
        public string Infolist { get; set; }
        /// <summary>
        /// Decimal, so fractional values can be stored here and in ElapsedTime.
        /// </summary>
        public decimal WorkingDays { get; set; }
        public decimal ElapsedTime { get; set; }
        public int OrderNum { get; set; }
        public string Color { get; set; }
        public bool UserAutoAssign { get; set; }
        public bool ImpactCapacity { get; set; }
        public bool PrinterStage { get; set; }

        public virtual Department Department { get; set; }
        public virtual User User { get; set; }
        public virtual Workflow Workflow { get; set; }
    }
}

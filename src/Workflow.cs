/*
 * Workflow entity with a name, series and active flag. The constructor initializes its stage
 * collection empty, so it is never null on new instances.
 */
using System.Collections.Generic;

namespace Data
{
    public class Workflow
    {
        public Workflow()
        {
            this.WorkflowStage = new HashSet<WorkflowStage>();
        }

        public int WorkflowId { get; set; }
        public string Name { get; set; }
        public string Series { get; set; }
        public bool Active { get; set; }

        public virtual ICollection<WorkflowStage> WorkflowStage { get; set; }
    }
}

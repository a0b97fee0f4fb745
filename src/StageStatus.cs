/*
 * Lookup entity naming a stage status; the constructor starts its stage collection empty rather
 * than null.
 */
using System.Collections.Generic;

namespace Data
{
    public class StageStatus
    {
        public StageStatus()
        {
            this.ProjectStage = new HashSet<ProjectStage>();
        }
        public int StageStatusId { get; set; }
        public string Name { get; set; }

        public virtual ICollection<ProjectStage> ProjectStage { get; set; }
    }
}

/*
 * Entity recording a start-to-end time span for one project stage, linked through ProjectStageId
 * and its navigation property.
 */
using System;

namespace Data
{
    public class StageBusyPeriod
    {
        public int StageBusyPeriodId { get; set; }
        public int ProjectStageId { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        public DateTime AddDate { get; set; }

        public virtual ProjectStage ProjectStage { get; set; }
    }
}

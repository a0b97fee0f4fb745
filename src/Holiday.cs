/*
 * Entity for a holiday date, with its recurring and active flags.
 */
namespace Data
{
    using System;
    
    public partial class Holiday
    {
        public int HolidayId { get; set; }
        public System.DateTime HolidayDate { get; set; }
        public bool EveryYear { get; set; }
        public bool Active { get; set; }
    }
}

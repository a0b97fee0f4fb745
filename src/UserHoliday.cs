namespace Data
{
    /// <summary>
    /// Marks one weekday on which the user does not work.
    /// </summary>
    public class UserHoliday
    {
        public int UserHolidayId { get; set; }

        public int UserId { get; set; }

        /// <summary>
        /// Stored as an int; the day numbering is not checked here.
        /// </summary>
        public int DayOfWeekFree { get; set; }

        public virtual User User { get; set; }
    }
}

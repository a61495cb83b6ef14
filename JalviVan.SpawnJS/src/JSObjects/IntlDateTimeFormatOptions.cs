/*
 * Date and time format options in which every field is nullable; all are strings except Hour12, a
 * bool, and FractionalSecondDigits, an int, so style values such as those for month or era pass as
 * free text without checking.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class IntlDateTimeFormatOptions
    {
        public string? LocaleMatcher { get; set; }
        public string? TimeZone { get; set; }
        public bool? Hour12 { get; set; }
        public string? FormatMatcher { get; set; }
        public string? Weekday { get; set; }
        public string? Era { get; set; }
        public string? Year { get; set; }
        public string? Month { get; set; }
        public string? Day { get; set; }
        public string? Hour { get; set; }
        public string? Minute { get; set; }
        public string? Second { get; set; }
        public int? FractionalSecondDigits { get; set; }
        public string? TimeZoneName { get; set; }
        public string? Calendar { get; set; }
        /// <summary>
        /// DateStyle and TimeStyle sit beside the individual component fields such as Year and
        /// Hour, and nothing here checks which combination is set.
        /// </summary>
        public string? DateStyle { get; set; }
        public string? TimeStyle { get; set; }
        public string? NumberingSystem { get; set; }
        public string? HourCycle { get; set; }
        public string? DayPeriod { get; set; }
    }
}

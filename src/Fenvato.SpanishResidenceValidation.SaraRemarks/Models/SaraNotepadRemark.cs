namespace Fenvato.SpanishResidenceValidation.SaraRemarks.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Fenvato.TravelData;

    /// <summary>
    /// The name of a passenger as SARA knows it, written in the booking file's notepad as
    /// <c>SARA P{pax}/{firstLastname}/{secondLastname}/{name}</c>.
    /// </summary>
    public class SaraNotepadRemark
    {
        /// <summary>
        /// The notepad remark pattern.
        /// </summary>
        private static readonly Regex RemarkPattern = new Regex(@"^SARA P(?<pax>\d+)/(?<firstLastname>[^/]+)/(?<secondLastname>[^/]*)/(?<name>[^/]+)$");

        /// <summary>
        /// Gets or sets the passenger number.
        /// </summary>
        public string PaxNumber { get; set; }

        /// <summary>
        /// Gets or sets the first lastname.
        /// </summary>
        public string FirstLastname { get; set; }

        /// <summary>
        /// Gets or sets the second lastname.
        /// </summary>
        public string SecondLastname { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the SARA remarks of the booking file.
        /// </summary>
        /// <param name="bookingFile">The booking file.</param>
        /// <returns>The SARA remarks.</returns>
        public static List<SaraNotepadRemark> GetSaraNotepadRemarks(BookingFile bookingFile)
        {
            return bookingFile.NotepadRemarks.Select(remark => RemarkPattern.Match(remark)).Where(match => match.Success).Select(
                match => new SaraNotepadRemark
                {
                    PaxNumber = match.Groups["pax"].Value,
                    FirstLastname = match.Groups["firstLastname"].Value,
                    SecondLastname = match.Groups["secondLastname"].Value,
                    Name = match.Groups["name"].Value
                }).ToList();
        }
    }
}

namespace Fenvato.SpanishResidenceValidation.SaraRemarks.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Fenvato.TravelData;

    /// <summary>
    /// The resident data of a passenger, written in the booking file's notepad as
    /// <c>RES P{pax}/{documentType}/{idNumber}/{municipalCode}[/{serviceFee}]</c>.
    /// </summary>
    public class ResidentNotepadRemark
    {
        /// <summary>
        /// The notepad remark pattern.
        /// </summary>
        private static readonly Regex RemarkPattern = new Regex(@"^RES P(?<pax>\d+)/(?<documentType>[^/]+)/(?<idNumber>[^/]+)/(?<municipalCode>[^/]+)(/(?<serviceFee>[^/]+))?$");

        /// <summary>
        /// Gets or sets the passenger number.
        /// </summary>
        public string PaxNumber { get; set; }

        /// <summary>
        /// Gets or sets the identification document type.
        /// </summary>
        public string DocumentType { get; set; }

        /// <summary>
        /// Gets or sets the identification document number.
        /// </summary>
        public string IdNumber { get; set; }

        /// <summary>
        /// Gets or sets the municipal code.
        /// </summary>
        public string MunicipalCode { get; set; }

        /// <summary>
        /// Gets or sets the service fee, empty when the remark has none.
        /// </summary>
        public string ServiceFee { get; set; }

        /// <summary>
        /// Gets the resident remarks of the booking file.
        /// </summary>
        /// <param name="bookingFile">The booking file.</param>
        /// <returns>The resident remarks.</returns>
        public static List<ResidentNotepadRemark> GetResidentNotepadRemarks(BookingFile bookingFile)
        {
            return bookingFile.NotepadRemarks.Select(remark => RemarkPattern.Match(remark)).Where(match => match.Success).Select(
                match => new ResidentNotepadRemark
                {
                    PaxNumber = match.Groups["pax"].Value,
                    DocumentType = match.Groups["documentType"].Value,
                    IdNumber = match.Groups["idNumber"].Value,
                    MunicipalCode = match.Groups["municipalCode"].Value,
                    ServiceFee = match.Groups["serviceFee"].Value
                }).ToList();
        }
    }
}

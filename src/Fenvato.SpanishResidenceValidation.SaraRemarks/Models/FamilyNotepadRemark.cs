namespace Fenvato.SpanishResidenceValidation.SaraRemarks.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Fenvato.TravelData;

    /// <summary>
    /// The large family data of a passenger, written in the booking file's notepad as
    /// <c>FAM P{pax}/{category}/{documentType}/{idNumber}/{stateCode}/{certificateNumber}</c>.
    /// </summary>
    public class FamilyNotepadRemark
    {
        /// <summary>
        /// The notepad remark pattern.
        /// </summary>
        private static readonly Regex RemarkPattern = new Regex(@"^FAM P(?<pax>\d+)/(?<category>[^/]+)/(?<documentType>[^/]+)/(?<idNumber>[^/]+)/(?<stateCode>[^/]+)/(?<certificateNumber>[^/]+)$");

        /// <summary>
        /// Gets or sets the passenger number.
        /// </summary>
        public string PaxNumber { get; set; }

        /// <summary>
        /// Gets or sets the large family category.
        /// </summary>
        public string LargeFamilyCategory { get; set; }

        /// <summary>
        /// Gets or sets the identification document type.
        /// </summary>
        public string DocumentType { get; set; }

        /// <summary>
        /// Gets or sets the identification document number.
        /// </summary>
        public string IdNumber { get; set; }

        /// <summary>
        /// Gets or sets the code of the state that issued the certificate.
        /// </summary>
        public string StateCode { get; set; }

        /// <summary>
        /// Gets or sets the large family certificate number.
        /// </summary>
        public string LargeFamilyCertificateNumber { get; set; }

        /// <summary>
        /// Gets the large family remarks of the booking file.
        /// </summary>
        /// <param name="bookingFile">The booking file.</param>
        /// <returns>The large family remarks.</returns>
        public static List<FamilyNotepadRemark> GetFamilyNotepadRemarks(BookingFile bookingFile)
        {
            return bookingFile.NotepadRemarks.Select(remark => RemarkPattern.Match(remark)).Where(match => match.Success).Select(
                match => new FamilyNotepadRemark
                {
                    PaxNumber = match.Groups["pax"].Value,
                    LargeFamilyCategory = match.Groups["category"].Value,
                    DocumentType = match.Groups["documentType"].Value,
                    IdNumber = match.Groups["idNumber"].Value,
                    StateCode = match.Groups["stateCode"].Value,
                    LargeFamilyCertificateNumber = match.Groups["certificateNumber"].Value
                }).ToList();
        }
    }
}

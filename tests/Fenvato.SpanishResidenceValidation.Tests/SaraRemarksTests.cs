/*
 * Checks the three notepad-remark parsers of a booking file: each test line must be read by
 * exactly one of them, or by none. Parse places the given lines in a BookingFile's NotepadRemarks
 * and runs the resident, family and SARA parsers over it. It joins each parsed remark into one
 * string of its kind tag and fields, so a test can see which parser took a line and how the line
 * was split.
 */
namespace Fenvato.SpanishResidenceValidation.Tests
{
    using System.Collections.Generic;
    using System.Linq;

    using Fenvato.SpanishResidenceValidation.SaraRemarks.Models;
    using Fenvato.TravelData;

    using Xunit;

    /// <summary>
    /// The SARA notepad remarks that the fare construction reads.
    /// </summary>
    public class SaraRemarksTests
    {
        /// <summary>
        /// Each remark line is given together with a "GENERAL REMARK" line that no parser takes, so
        /// exactly one string comes back. An empty field is kept as an empty part. For example,
        /// "SARA P3/SMITH//JOHN" gives "SARA 3 SMITH  JOHN" with two spaces, and a RES line without
        /// a fee ends in a trailing space.
        /// </summary>
        [Theory]
        [InlineData("RES P1/DNI/12345678Z/35016/15", "RES 1 DNI 12345678Z 35016 15")]
        [InlineData("RES P12/NIE/X1234567L/07040", "RES 12 NIE X1234567L 07040 ")]
        [InlineData("FAM P2/G/DNI/12345678Z/35/CERT99", "FAM 2 G DNI 12345678Z 35 CERT99")]
        [InlineData("SARA P1/GARCIA/LOPEZ/MARIA", "SARA 1 GARCIA LOPEZ MARIA")]
        [InlineData("SARA P3/SMITH//JOHN", "SARA 3 SMITH  JOHN")]
        public void EachParserReadsOnlyItsOwnLines(string line, string expected)
        {
            Assert.Equal(new[] { expected }, Parse(line, "GENERAL REMARK"));
        }

        /// <summary>
        /// The lines break the form in different ways: a missing field, a pax number without its P,
        /// an extra field, or a longer tag such as XRES. None of the three parsers may take such a
        /// line.
        /// </summary>
        [Theory]
        [InlineData("RES P1/DNI/12345678Z")]
        [InlineData("RES 1/DNI/12345678Z/35016")]
        [InlineData("FAM P1/G/DNI/12345678Z/35")]
        [InlineData("SARA P1/GARCIA/LOPEZ/MARIA/EXTRA")]
        [InlineData("XRES P1/DNI/12345678Z/35016")]
        public void LineThatIsNotTheirsIsLeftOut(string line)
        {
            Assert.Empty(Parse(line));
        }

        private static IEnumerable<string> Parse(params string[] lines)
        {
            var bookingFile = new BookingFile { NotepadRemarks = lines.ToList() };

            // Remarks come in parser order (resident, family, SARA), and each remark's fields come
            // in the order the expected strings list them.
            return ResidentNotepadRemark.GetResidentNotepadRemarks(bookingFile).Select(r => string.Join(" ", "RES", r.PaxNumber, r.DocumentType, r.IdNumber, r.MunicipalCode, r.ServiceFee))
                .Concat(FamilyNotepadRemark.GetFamilyNotepadRemarks(bookingFile).Select(r => string.Join(" ", "FAM", r.PaxNumber, r.LargeFamilyCategory, r.DocumentType, r.IdNumber, r.StateCode, r.LargeFamilyCertificateNumber)))
                .Concat(SaraNotepadRemark.GetSaraNotepadRemarks(bookingFile).Select(r => string.Join(" ", "SARA", r.PaxNumber, r.FirstLastname, r.SecondLastname, r.Name)));
        }
    }
}

/*
 * Tests how RetrieveSsrCkinInformation turns a stored ticket and its residence query into check-in
 * fields. Each test first registers a ticket with DoTicketing on a new query from AddQuery,
 * sometimes after changing one field of the request. It then reads the ticket back by its number
 * through Retrieve. The tests share the one test database and number sequence of ServiceTest.
 */
namespace Fenvato.SpanishResidenceValidation.Tests
{
    using Fenvato.SpanishResidenceValidation.Models;

    using Xunit;

    using static Fenvato.SpanishResidenceValidation.Models.Enumerations;

    /// <summary>
    /// Reading the check-in data of a ticket.
    /// </summary>
    public class SsrCkinInformationTests : ServiceTest
    {
        [Fact]
        public void RegisteredTicketGivesItsCheckInData()
        {
            var query = AddQuery();
            var request = TicketRequest(query);
            Service.DoTicketing(request);

            var response = Retrieve(request.TicketNumber);

            Assert.True(response.TicketFound);
            // PaxNumber is the tenth character of the query's SARA record locator. For a locator
            // "0000000042" from NewNumber(10) that is "2". The stored description "Verified" comes
            // back as "VERIFICADO", and "DN" is the check-in code for a DNI document.
            Assert.Equal(
                new[] { request.TicketNumber, query.SaraRecordLocator.Substring(9), "LPA", "MAD", "DN", "12345678Z", "35016", "15", "001", "VERIFICADO", query.HashCode },
                new[] { response.TicketNumber, response.PaxNumber, response.Origin, response.Destination, response.DocumentType, response.DocumentNumber, response.MunicipalCode, response.ServiceFee, response.StatusCode, response.StatusDescription, response.HashCode });
        }

        [Fact]
        public void UnknownTicketIsNotFound()
        {
            // A fresh NewNumber(13) belongs to no ticket, so the response reports no ticket and
            // carries no status.
            var response = Retrieve(NewNumber(13));

            Assert.False(response.TicketFound);
            Assert.Null(response.StatusCode);
        }

        /// <summary>
        /// Only three document types have their own code; Undefined gets "DN", the same as DNI.
        /// </summary>
        [Theory]
        [InlineData(IdentificationDocumentType.DNI, "DN")]
        [InlineData(IdentificationDocumentType.DOB, "MR")]
        [InlineData(IdentificationDocumentType.NIE, "TR")]
        [InlineData(IdentificationDocumentType.Undefined, "DN")]
        public void DocumentTypeIsMapped(IdentificationDocumentType documentType, string expected)
        {
            var request = TicketRequest(AddQuery());
            request.PassengerDocumentType = documentType;
            Service.DoTicketing(request);

            Assert.Equal(expected, Retrieve(request.TicketNumber).DocumentType);
        }

        [Fact]
        public void ZeroServiceFeeIsLeftOut()
        {
            // A fee of 0 comes back as null, not as "0".
            var request = TicketRequest(AddQuery());
            request.ServiceFee = 0;
            Service.DoTicketing(request);

            Assert.Null(Retrieve(request.TicketNumber).ServiceFee);
        }

        /// <summary>
        /// A hash code longer than 32 keeps its last 32 characters, so the 40-character input loses
        /// "ABCDEFGH". A shorter one is padded on the right with zeros: "ABC123" plus 26 zeros.
        /// </summary>
        [Theory]
        [InlineData("ABCDEFGH0123456789012345678901234567890Z", "0123456789012345678901234567890Z")]
        [InlineData("ABC123", "ABC12300000000000000000000000000")]
        public void HashCodeIsCutOrPaddedTo32(string hashCode, string expected)
        {
            var request = TicketRequest(AddQuery(hashCode));
            Service.DoTicketing(request);

            Assert.Equal(expected, Retrieve(request.TicketNumber).HashCode);
        }

        /// <summary>
        /// NewNumber(8) is appended so each query's hash code is unique. Status "000" reads "NO
        /// VERIFICADO". Status "003" also reads "NO VERIFICADO" when the hash code starts with
        /// "MFOM", and "SARA ERROR" when it does not.
        /// </summary>
        [Theory]
        [InlineData("000", "0001", "Not verified", "NO VERIFICADO")]
        [InlineData("003", "MFOM0001", "Sara error", "NO VERIFICADO")]
        [InlineData("003", "0003", "Sara error", "SARA ERROR")]
        public void StatusDescriptionIsTranslated(string statusCode, string hashCode, string statusDescription, string expected)
        {
            var request = TicketRequest(AddQuery(hashCode + NewNumber(8), statusCode, statusDescription));
            Service.DoTicketing(request);

            Assert.Equal(expected, Retrieve(request.TicketNumber).StatusDescription);
        }

        private static SsrCkinInformationResponse Retrieve(string ticketNumber)
        {
            return Service.RetrieveSsrCkinInformation(new SsrCkinInformationRequest { AuthorizationToken = Token, TicketNumber = ticketNumber });
        }
    }
}

/*
 * Tests DoTicketVoiding with a ticket number key or a SARA record locator key. A void that passes
 * validation writes one Void row, whether or not its query is found. It is marked Voided and
 * linked to the query only on success, with status 305. An invalid request writes no row. LastVoid
 * reads the newest row by Id, and VoidCount counts the rows.
 */
namespace Fenvato.SpanishResidenceValidation.Tests
{
    using System.Linq;

    using Fenvato.SpanishResidenceValidation.DataModel;
    using Fenvato.SpanishResidenceValidation.Models;

    using Microsoft.EntityFrameworkCore;

    using Xunit;

    using static Fenvato.SpanishResidenceValidation.Models.Enumerations;

    /// <summary>
    /// Registering the void of a ticket.
    /// </summary>
    public class VoidingTests : ServiceTest
    {
        [Fact]
        public void VoidOfATicketNumberVoidsItsQuery()
        {
            var ticketNumber = RegisterTicket();

            // Voiding by ticket number finds the query through the registered ticket. The stored
            // row takes its client id and PCC from the token.
            var response = Service.DoTicketVoiding(new VoidingRequestCompositeType { AuthorizationToken = Token, KeyType = KeyType.TicketNumber, Key = ticketNumber, VoidReason = "CUSTOMER CANCELLED" });

            Assert.Equal("305", response.StatusCode);
            var stored = LastVoid();
            Assert.True(stored.Voided);
            Assert.Equal(FindTicket(ticketNumber).ResidenceQuery.Id, stored.ResidenceQueries.Id);
            Assert.Equal(new[] { "AGENCY01", "7A2B", "CUSTOMER CANCELLED", "305", "VOID REGISTERED" }, new[] { stored.ClientId, stored.Pcc, stored.VoidReason, stored.StatusCode, stored.StatusDescription });
        }

        /// <summary>
        /// The order of the checks shows in the data. Key type fails first (101), then a blank key
        /// (102), an empty ticket number (104), a ticket number of 12 digits (113) or a locator
        /// containing "-" (114). After these come a blank reason (115), and last an empty hash code
        /// (106).
        /// </summary>
        [Theory]
        [InlineData(KeyType.Undefined, "0751234567890", "X", "H", "101")]
        [InlineData(KeyType.SaraRecordLocator, " ", "X", "H", "102")]
        [InlineData(KeyType.TicketNumber, "", "X", "H", "104")]
        [InlineData(KeyType.TicketNumber, "075123456789", "X", "H", "113")]
        [InlineData(KeyType.SaraRecordLocator, "SARA-00001", "X", "H", "114")]
        [InlineData(KeyType.SaraRecordLocator, "SARA000001", " ", "H", "115")]
        [InlineData(KeyType.SaraRecordLocator, "SARA000001", "X", "", "106")]
        public void InvalidRequestIsRefusedAndNotStored(KeyType keyType, string key, string voidReason, string hashCode, string statusCode)
        {
            var voids = VoidCount();

            var response = Service.DoTicketVoiding(new VoidingRequestCompositeType { AuthorizationToken = Token, KeyType = keyType, Key = key, VoidReason = voidReason, ValidationHashCode = hashCode });

            Assert.Equal(statusCode, response.StatusCode);
            Assert.Equal(voids, VoidCount());
        }

        [Theory]
        [InlineData(true, false, "305")]
        [InlineData(false, false, "305")]
        [InlineData(true, true, "201")]
        [InlineData(false, false, "201", 36)]
        public void SaraRecordLocatorVoidFindsItsQueryByTheLast32OfItsHashCode(bool sameLocator, bool otherHashCode, string statusCode, int hashCodeStart = 8)
        {
            // The stored hash code is "MFOM" followed by 36 digits, 40 characters in all.
            // Substring(8) keeps its last 32, which finds the query even under another locator.
            // Substring(36) keeps only 4 characters, and "NOHASH" matches nothing, so both of
            // these give 201.
            var query = AddQuery("MFOM" + NewNumber(36));

            var response = Service.DoTicketVoiding(new VoidingRequestCompositeType
            {
                AuthorizationToken = Token, KeyType = KeyType.SaraRecordLocator, VoidReason = "X",
                Key = sameLocator ? query.SaraRecordLocator : NewNumber(10),
                ValidationHashCode = otherHashCode ? "NOHASH" : query.HashCode.Substring(hashCodeStart)
            });

            // A 201 void is still stored, but it is not voided and has no query; a 305 void links
            // to the query added above.
            Assert.Equal(statusCode, response.StatusCode);
            var stored = LastVoid();
            Assert.Equal(statusCode == "305", stored.Voided);
            Assert.Equal(statusCode == "305" ? (int?)query.Id : null, stored.ResidenceQueries?.Id);
        }

        [Fact]
        public void VoidOfAnUnknownTicketNumberIsStoredAsNotVoided()
        {
            // An unknown ticket number gives 203 and still writes a row, not voided.
            var response = Service.DoTicketVoiding(new VoidingRequestCompositeType { AuthorizationToken = Token, KeyType = KeyType.TicketNumber, Key = NewNumber(13), VoidReason = "X" });

            Assert.Equal("203", response.StatusCode);
            Assert.False(LastVoid().Voided);
        }

        private static Void LastVoid()
        {
            // Include loads the linked query before the context is disposed, so the caller can
            // read ResidenceQueries.
            using (var container = new DataModelContainer())
            {
                return container.VoidSet.Include(v => v.ResidenceQueries).OrderBy(v => v.Id).Last();
            }
        }

        private static int VoidCount()
        {
            using (var container = new DataModelContainer())
            {
                return container.VoidSet.Count();
            }
        }
    }
}

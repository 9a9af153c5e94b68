/*
 * Tests DoTicketing across its three key types. A SARA record locator plus a hash code answers
 * 301, an old ticket number for a reissue answers 302, and a large-family key answers 303 for a
 * first ticket and 304 for its reissue. It also checks the order in which the request's fields are
 * validated. Invalid requests store no ticket. A key that matches nothing still stores a ticket,
 * with Ticketed false. Each test builds a valid request with TicketRequest on a new query and
 * reads the stored row with FindTicket.
 */
namespace Fenvato.SpanishResidenceValidation.Tests
{
    using System;
    using System.Collections.Generic;

    using Fenvato.SpanishResidenceValidation.DataModel;
    using Fenvato.SpanishResidenceValidation.Models;

    using Microsoft.EntityFrameworkCore;

    using Xunit;

    using static Fenvato.SpanishResidenceValidation.Models.Enumerations;

    /// <summary>
    /// Registering a ticket against a validated residence query.
    /// </summary>
    public class TicketingTests : ServiceTest
    {
        /// <summary>
        /// Each entry breaks one field of an otherwise valid request and gives the status it must
        /// produce. For example, a fee of 1234567 gives 108 and the two-digit airline code "75"
        /// gives 110.
        /// </summary>
        public static IEnumerable<object[]> InvalidRequests()
        {
            yield return Fault(r => r.Key = " ", "102");
            yield return Fault(r => { r.Key = string.Empty; r.KeyType = KeyType.TicketNumber; }, "103");
            yield return Fault(r => r.TicketNumber = string.Empty, "105");
            yield return Fault(r => r.ValidationHashCode = string.Empty, "106");
            yield return Fault(r => r.ServiceFee = null, "107");
            yield return Fault(r => r.ServiceFee = 1234567, "108");
            yield return Fault(r => r.AirlineAccountCode = string.Empty, "109");
            yield return Fault(r => r.AirlineAccountCode = "75", "110");
            yield return Fault(r => r.KeyType = KeyType.Undefined, "101");
            yield return Fault(r => r.PassengerName = string.Empty, "111");
            yield return Fault(r => r.PassengerDocumentNumber = null, "112");
        }

        [Fact]
        public void TicketIsRegisteredAgainstTheQueryOfItsSaraRecordLocator()
        {
            var query = AddQuery();
            var request = TicketRequest(query);

            var response = Service.DoTicketing(request);

            Assert.Equal("301", response.StatusCode);
            Assert.Equal("TICKET REGISTERED", response.StatusDescription);
            var ticket = FindTicket(request.TicketNumber);
            Assert.True(ticket.Ticketed);
            Assert.Equal(query.Id, ticket.ResidenceQuery.Id);
        }

        [Fact]
        public void TicketGoesToAQueryWithoutOneElseTheLastQueryIsTicketedAgain()
        {
            // Both queries share one locator and hash code, and the second one is the newer. The
            // first ticket goes to the newest query without a ticket (last), and the second to the
            // only free one (first). Once both hold a ticket, the third goes to last again.
            var first = AddQuery();
            var last = AddQuery(first.HashCode, saraRecordLocator: first.SaraRecordLocator);
            var requests = new[] { TicketRequest(first), TicketRequest(first), TicketRequest(first) };

            foreach (var request in requests)
            {
                Assert.Equal("301", Service.DoTicketing(request).StatusCode);
            }

            Assert.Equal(last.Id, FindTicket(requests[0].TicketNumber).ResidenceQuery.Id);
            Assert.Equal(first.Id, FindTicket(requests[1].TicketNumber).ResidenceQuery.Id);
            Assert.Equal(last.Id, FindTicket(requests[2].TicketNumber).ResidenceQuery.Id);
        }

        [Theory]
        [MemberData(nameof(InvalidRequests))]
        public void InvalidRequestIsRefusedAndNotStored(Action<TicketingRequestCompositeType> fault, string statusCode)
        {
            var request = TicketRequest(AddQuery());
            fault(request);

            Assert.Equal(statusCode, Service.DoTicketing(request).StatusCode);
            Assert.Null(FindTicket(request.TicketNumber));
        }

        /// <summary>
        /// Three fields are broken at once, and the expected 105 shows that the ticket number is
        /// checked before the airline code (110) and the passenger name (111).
        /// </summary>
        [Fact]
        public void ChecksComeInTheirOrder()
        {
            var request = TicketRequest(AddQuery());
            request.TicketNumber = string.Empty;
            request.AirlineAccountCode = "75";
            request.PassengerName = string.Empty;

            Assert.Equal("105", Service.DoTicketing(request).StatusCode);
        }

        /// <summary>
        /// A wrong hash on a live query and the right hash on a voided query both give 201. In both
        /// cases a ticket row is still written, so FindTicket returns it, with Ticketed false.
        /// </summary>
        [Theory]
        [InlineData(false, "WRONGHASH")]
        [InlineData(true, null)]
        public void SaraRecordLocatorKeyNeedsAQueryNotVoided(bool voided, string hashCode)
        {
            var request = TicketRequest(AddQuery(voided: voided));
            request.ValidationHashCode = hashCode ?? request.ValidationHashCode;

            Assert.Equal("201", Service.DoTicketing(request).StatusCode);
            Assert.False(FindTicket(request.TicketNumber).Ticketed);
        }

        /// <summary>
        /// The reissue's key is the old ticket number, and the stored ticket links to it as
        /// OldTicket. The second half uses an unknown old ticket number and hash, which gives 202
        /// and stores a ticket that is not ticketed.
        /// </summary>
        [Fact]
        public void ReissueIsRegisteredAgainstItsOldTicket()
        {
            var oldTicketNumber = RegisterTicket();
            var request = TicketRequest(AddQuery());
            request.KeyType = KeyType.TicketNumber;
            request.Key = oldTicketNumber;

            Assert.Equal("302", Service.DoTicketing(request).StatusCode);
            var ticket = FindTicket(request.TicketNumber);
            Assert.Equal(oldTicketNumber, ticket.OldTicket.TicketNumber);
            Assert.True(ticket.Ticketed);

            request.Key = NewNumber(13);
            request.ValidationHashCode = "UNKNOWN";
            request.TicketNumber = NewNumber(13);
            Assert.Equal("202", Service.DoTicketing(request).StatusCode);
            Assert.False(FindTicket(request.TicketNumber).Ticketed);
        }

        /// <summary>
        /// The large-family key needs no hash code: an empty one does not raise 106.
        /// SpecialDiscount is stored as "2". Sending the same key again with a new ticket number
        /// makes a reissue (304), whose OldTicket is the ticket named by the key.
        /// </summary>
        [Fact]
        public void LargeFamilyNeedsNoHashCodeAndFindsItsReissue()
        {
            var request = TicketRequest(AddQuery());
            request.KeyType = KeyType.LargeFamily;
            request.LargeFamilyType = LargeFamilyType.SpecialDiscount;
            request.Key = request.TicketNumber;
            request.ValidationHashCode = string.Empty;

            Assert.Equal("303", Service.DoTicketing(request).StatusCode);
            Assert.Equal("2", FindTicket(request.TicketNumber).LargeFamily);
            Assert.True(FindTicket(request.TicketNumber).Ticketed);

            var reissueNumber = NewNumber(13);
            request.TicketNumber = reissueNumber;
            Assert.Equal("304", Service.DoTicketing(request).StatusCode);
            Assert.Equal(request.Key, FindTicket(reissueNumber).OldTicket.TicketNumber);
        }

        [Fact]
        public void TicketTheDatabaseRefusesIsNotAnsweredAsRegistered()
        {
            var request = TicketRequest(AddQuery());
            request.TicketNumber = "0759999999999";

            // The check constraint makes the database refuse this one ticket number. The refusal
            // surfaces as a DbUpdateException from DoTicketing rather than as a status code. The
            // constraint is dropped in finally because the schema is shared by every later test.
            using (var container = new DataModelContainer())
            {
                container.Database.ExecuteSqlRaw("ALTER TABLE \"TicketSet\" ADD CONSTRAINT \"Refused\" CHECK (\"TicketNumber\" <> '0759999999999')");
                try
                {
                    Assert.ThrowsAny<DbUpdateException>(() => Service.DoTicketing(request));
                }
                finally
                {
                    container.Database.ExecuteSqlRaw("ALTER TABLE \"TicketSet\" DROP CONSTRAINT \"Refused\"");
                }
            }

            // After the refused save, no row with that number exists.
            Assert.Null(FindTicket(request.TicketNumber));
        }

        [Fact]
        public void StoredTicketIsCutToItsColumnsAndNamesItsPeople()
        {
            var request = TicketRequest(AddQuery());
            // The client id here is 22 characters and the PCC is 6. They are stored cut to 20 and
            // 4 characters ("AGENCY0123456789ABCD" and "7A2B"), and the 15-digit ticket number is
            // stored as its first 13 digits.
            request.AuthorizationToken = "<Token Service=\"residence_validation\"><ClientId>AGENCY0123456789ABCDEF</ClientId><Pcc>7A2BXY</Pcc></Token>";
            request.TicketNumber = NewNumber(15);
            request.ThirdPersonName = "JUAN GARCIA";
            request.ThirdPersonDocumentType = IdentificationDocumentType.NIE;
            request.ThirdPersonDocumentNumber = "X1234567L";

            Service.DoTicketing(request);

            var ticket = FindTicket(request.TicketNumber.Substring(0, 13));
            Assert.Equal("AGENCY0123456789ABCD", ticket.ClientId);
            Assert.Equal("7A2B", ticket.Pcc);
            Assert.Equal("301", ticket.StatusCode);
            Assert.Equal(15, ticket.ServiceFee);
            Assert.Equal(new[] { "MARIA GARCIA LOPEZ", "12345678Z", "DNI" }, new[] { ticket.Passenger.Name, ticket.Passenger.DocumentNumber, ticket.Passenger.DocumentType });
            Assert.Equal(new[] { "JUAN GARCIA", "X1234567L", "NIE" }, new[] { ticket.ThirdPerson.Name, ticket.ThirdPerson.DocumentNumber, ticket.ThirdPerson.DocumentType });

            // A third person given only by name, without a document, is not stored, so ThirdPerson
            // stays null.
            request = TicketRequest(AddQuery());
            request.ThirdPersonName = "JUAN GARCIA";
            Service.DoTicketing(request);
            Assert.Null(FindTicket(request.TicketNumber).ThirdPerson);
        }

        /// <summary>
        /// Pairs an action that breaks a request with its expected status, in the object[] form
        /// that MemberData needs.
        /// </summary>
        private static object[] Fault(Action<TicketingRequestCompositeType> fault, string statusCode)
        {
            return new object[] { fault, statusCode };
        }
    }
}

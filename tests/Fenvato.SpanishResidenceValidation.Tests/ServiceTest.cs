// The tests read back the last rows that they wrote, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Fenvato.SpanishResidenceValidation.Tests
{
    using System.Linq;
    using System.Threading;

    using Fenvato.SpanishResidenceValidation.DataModel;
    using Fenvato.SpanishResidenceValidation.Models;
    using Fenvato.SpanishResidenceValidation.Properties;

    using Microsoft.EntityFrameworkCore;

    using Xunit;

    using static Fenvato.SpanishResidenceValidation.Models.Enumerations;

    /// <summary>
    /// The service as the host runs it, on a test database made anew for each run.
    /// </summary>
    public abstract class ServiceTest
    {
        /// <summary>
        /// A token the decrypter stand-in accepts.
        /// </summary>
        protected const string Token = "<Token Service=\"residence_validation\"><ClientId>AGENCY01</ClientId><Pcc>7A2B</Pcc></Token>";

        /// <summary>
        /// The service.
        /// </summary>
        protected static readonly SpanishResidenceValidationService Service = new SpanishResidenceValidationService();

        /// <summary>
        /// The last number handed out.
        /// </summary>
        private static int sequence;

        /// <summary>
        /// Initializes static members of the <see cref="ServiceTest"/> class: makes the schema anew, and points the
        /// reservation system stand-in at the tests' booking files (Mono's settings provider reads no test host's config).
        /// </summary>
        static ServiceTest()
        {
            // Field initializers run before this body, so Service already exists when the setting
            // is changed.
            Settings.Default["GwsAuthServer"] = "TestBookingFiles";
            using (var container = new DataModelContainer())
            {
                // Dropping and recreating the database empties every set, so ids and counts start
                // fresh each run.
                container.Database.EnsureDeleted();
                container.Database.EnsureCreated();
            }
        }

        /// <summary>
        /// Gets a number that no other test uses.
        /// </summary>
        /// <param name="length">The length.</param>
        /// <returns>The number.</returns>
        protected static string NewNumber(int length)
        {
            // Interlocked keeps numbers unique across calls. The count is shared by all test
            // classes, so no two tests collide. PadLeft never cuts: NewNumber(4) at 12345 gives
            // "12345".
            return Interlocked.Increment(ref sequence).ToString().PadLeft(length, '0');
        }

        /// <summary>
        /// Adds a residence query as the residence-validation part writes it.
        /// </summary>
        /// <returns>The query.</returns>
        protected static ResidenceQuery AddQuery(string hashCode = null, string statusCode = "001", string statusDescription = "Verified", bool voided = false, string saraRecordLocator = null)
        {
            using (var container = new DataModelContainer())
            {
                // The defaults give a 10-digit locator, a 32-character hash, LPA to MAD and base
                // amount 100.
                var query = new ResidenceQuery { SaraRecordLocator = saraRecordLocator ?? NewNumber(10), HashCode = hashCode ?? NewNumber(32), BaseAmount = 100, Queried = true, Origin = "LPA", Destination = "MAD", StatusCode = statusCode, StatusDescription = statusDescription };
                container.ResidenceQuerySet.Add(query);
                if (voided)
                {
                    // A void row linked to the query makes it count as voided.
                    container.AddToVoidSet(new Void { ResidenceQueries = query, Voided = true });
                }

                // SaveChanges assigns the Id that tests compare with stored tickets.
                container.SaveChanges();
                return query;
            }
        }

        /// <summary>
        /// Gets a valid ticketing request on a query's SARA record locator.
        /// </summary>
        /// <returns>The request.</returns>
        protected static TicketingRequestCompositeType TicketRequest(ResidenceQuery query)
        {
            // Each field passes the service's checks; the fault tests break one at a time. Fee 15
            // and municipal code 35016 reappear in the check-in data.
            return new TicketingRequestCompositeType
            {
                AuthorizationToken = Token, KeyType = KeyType.SaraRecordLocator, Key = query.SaraRecordLocator, ValidationHashCode = query.HashCode, BaseAmount = 100,
                TicketNumber = NewNumber(13), ServiceFee = 15, AirlineAccountCode = "075", MunicipalCode = "35016",
                PassengerName = "MARIA GARCIA LOPEZ", PassengerDocumentType = IdentificationDocumentType.DNI, PassengerDocumentNumber = "12345678Z"
            };
        }

        /// <summary>
        /// Registers a ticket on a new residence query through the service.
        /// </summary>
        /// <returns>The ticket number.</returns>
        protected static string RegisterTicket()
        {
            var request = TicketRequest(AddQuery());
            // Callers rely on the ticket being registered.
            Assert.Equal("301", Service.DoTicketing(request).StatusCode);
            return request.TicketNumber;
        }

        /// <summary>
        /// Reads a stored ticket; its container stays open, so that its lazy navigations can be read.
        /// </summary>
        /// <returns>The ticket, or null.</returns>
        protected static Ticket FindTicket(string ticketNumber)
        {
            // An unknown number gives null, which the refusal tests assert.
            return new DataModelContainer().TicketSet.Include(t => t.ThirdPerson).Include(t => t.OldTicket).SingleOrDefault(t => t.TicketNumber == ticketNumber);
        }
    }
}

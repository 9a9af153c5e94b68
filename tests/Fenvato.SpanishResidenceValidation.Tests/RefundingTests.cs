/*
 * Tests registering and cancelling a ticket's refund through DoRefund, and refusing it for an
 * unknown ticket.
 */
namespace Fenvato.SpanishResidenceValidation.Tests
{
    using Fenvato.SpanishResidenceValidation.Models;

    using Xunit;

    /// <summary>
    /// Marking the refund of a ticket, or cancelling it.
    /// </summary>
    public class RefundingTests : ServiceTest
    {
        [Fact]
        public void RefundIsRegisteredWithItsAmountThenCancelled()
        {
            var ticketNumber = RegisterTicket();

            // REFUND takes the amount as text and gives 306, with the amount echoed in the
            // description.
            var response = Service.DoRefund(new RefundRequest { AuthorizationToken = Token, TicketNumber = ticketNumber, Action = "REFUND", RefundAmount = "85.50" });

            Assert.Equal("306", response.StatusCode);
            Assert.Equal("REFUND REGISTERED: 85.50", response.StatusDescription);
            Assert.True(FindTicket(ticketNumber).Refunded);
            Assert.Equal("85.50", FindTicket(ticketNumber).RefundAmount);

            // CANCEL needs no amount; it gives 307, clears the refunded flag and sets the stored
            // amount back to empty.
            response = Service.DoRefund(new RefundRequest { AuthorizationToken = Token, TicketNumber = ticketNumber, Action = "CANCEL" });

            Assert.Equal("307", response.StatusCode);
            Assert.False(FindTicket(ticketNumber).Refunded);
            Assert.Equal(string.Empty, FindTicket(ticketNumber).RefundAmount);
        }

        [Fact]
        public void RefundOfAnUnknownTicketIsRefused()
        {
            // A newly made ticket number that was never registered gives 308.
            var response = Service.DoRefund(new RefundRequest { AuthorizationToken = Token, TicketNumber = NewNumber(13), Action = "REFUND", RefundAmount = "85.50" });

            Assert.Equal("308", response.StatusCode);
        }
    }
}

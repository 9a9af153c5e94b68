/*
 * Records or cancels a refund on a stored ticket: DoRefund finds the first ticket whose number
 * matches the request, sets its refund flag and amount, saves the change and returns a status code
 * and description.
 */
using System.Linq;
using Fenvato.SpanishResidenceValidation.DataModel;
using Fenvato.SpanishResidenceValidation.Helpers;
using Fenvato.SpanishResidenceValidation.Models;
using Resources = Fenvato.SpanishResidenceValidation.Properties.Resources;

namespace Fenvato.SpanishResidenceValidation.Logic
{
    public class Refunding
    {
        internal RefundResponse DoRefund(RefundRequest request)
        {
            TraceHelper.InformationMessage("", "", $"Refund request received Ticket: {request.TicketNumber} Version: {request.PluginVersion}");

            // Starts as the not-OK status, which is returned unchanged when no ticket matches.
            var result = new RefundResponse
            {
                StatusCode = Resources.REFUND_TICKETING_NOTOK_CODE,
                StatusDescription = Resources.REFUND_TICKETING_NOTOK_DESCRIPTION
            };

            using (var dataModelContainer = new DataModelContainer())
            {
                var ticket = dataModelContainer.TicketSet.FirstOrDefault(x => x.TicketNumber == request.TicketNumber);
                if (ticket != null)
                {
                    // Only the exact string "CANCEL" clears the refund; any other action,
                    // including null, marks the ticket refunded.
                    if (request.Action == "CANCEL")
                    {
                        ticket.Refunded = false;
                        ticket.RefundAmount = string.Empty;
                        result.StatusCode = Resources.REFUND_TICKETING_CANCEL_CODE;
                        result.StatusDescription = Resources.REFUND_TICKETING_CANCEL_DESCRIPTION;
                    }
                    else
                    {
                        ticket.Refunded = true;
                        ticket.RefundAmount = request.RefundAmount;
                        result.StatusCode = Resources.REFUND_TICKETING_OK_CODE;
                        // The OK description is followed directly by the raw amount text.
                        result.StatusDescription = Resources.REFUND_TICKETING_OK_DESCRIPTION + request.RefundAmount;
                    }

                    // Copies the ticket's values onto the tracked entity with the same key, so
                    // SaveChanges writes the new flag and amount.
                    dataModelContainer.TicketSet.ApplyCurrentValues(ticket);
                    dataModelContainer.SaveChanges();
                }
            }

            return result;
        }
    }
}

/*
 * Records an issued ticket against an earlier residence validation or an earlier ticket, then
 * reports a status code and description to the caller. DoTicketing validates the request in a
 * fixed order of checks, looks up the matching residence query or old ticket for the request's key
 * type, and builds and saves a Ticket entity with its passenger and optional third person.
 * IsValidTicketRequest and RetrieveTicketInformation write the status into the shared response
 * field, and DoTicketing copies that status into the saved ticket. Nothing is saved when
 * validation fails; the response then carries only the validation status.
 */
namespace Fenvato.SpanishResidenceValidation.Logic
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Data.Objects.DataClasses;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;

    using Fenvato.SpanishResidenceValidation.DataModel;
    using Fenvato.SpanishResidenceValidation.Helpers;
    using Fenvato.SpanishResidenceValidation.Models;
    using static Fenvato.SpanishResidenceValidation.Models.Enumerations;
    using Fenvato.SpanishResidenceValidation.Properties;

    using Person = DataModel.Person;

    #endregion

    /// <summary>
    /// Ticketing Logic
    /// </summary>
    public class Ticketing
    {
        #region Fields

        /// <summary>
        /// The response we will give back.
        /// </summary>
        private TicketingResponseCompositeType response;

        /// <summary>
        /// The client identifier.
        /// </summary>
        public string ClientId;

        /// <summary>
        /// The Pseudo City Code.
        /// </summary>
        public string Pcc;

        /// <summary>
        /// The message pattern
        /// </summary>
        private const string ticketMessagePattern = "{0} Ticket: {1} Version: {2}";

        #endregion

        #region Internal Methods

        #region DoTicketing

        /// <summary>
        /// Retrieves the ticket number 
        /// </summary>
        /// <param name="request">
        /// Request in format <see cref="TicketingRequestCompositeType"/>
        /// </param>
        /// <param name="clientId">
        /// Client identifier who requests the ticket number
        /// </param>
        /// <returns>
        /// <see cref="TicketingResponseCompositeType"/>
        /// </returns>
        internal TicketingResponseCompositeType DoTicketing(TicketingRequestCompositeType request, string clientId, string pcc)
        {             
            // ClientId and Pcc are kept on the instance for the trace calls. The response is
            // recreated on every call, and the private methods write their status into it, so it
            // must exist before validation runs.
            this.ClientId = clientId;
            this.Pcc = pcc;
            this.response = new TicketingResponseCompositeType();
            // Only RetrieveTicketInformation clears this flag, and its negation becomes the
            // ticket's Ticketed value, so a record is still saved, as not ticketed, when no
            // matching data is found.
            bool error = true;
            Ticket oldTicket = null;
            
            // Server local time is the default issue date, replaced below when the request
            // supplies one.
            DateTime dateIssued = System.DateTime.Now;

            if (this.IsValidTicketRequest(request))
            {
                
                using (var container = new DataModelContainer())
                {
                    TraceHelper.InformationMessage(ClientId, Pcc, string.Format(ticketMessagePattern, "Ticket request received", request.Key, request.PluginVersion));

                    // This must run before the ticket is built, because it fills in the response
                    // status that is copied into the ticket. It also sets error and oldTicket
                    // through the ref parameters.
                    var residenceQuery = this.RetrieveTicketInformation(request, ref error, ref oldTicket, container);
                    TraceHelper.VerboseMessage("Information retrieved");

                    string ip = HttpContext.Current == null ? string.Empty : HttpContext.Current.Request.UserHostAddress;

                    ip = ip ?? string.Empty;
                    ip = ip.Length > 15 ? ip.Substring(0, 15) : ip;
                    TraceHelper.VerboseMessage("IP resolved");

                    // A null date or DateTime.MinValue is treated as "not supplied", and the
                    // default issue time is kept.
                    if (request.IssuedDate != null && request.IssuedDate > System.DateTime.MinValue)
                        dateIssued = request.IssuedDate.Value;

                    TraceHelper.VerboseMessage("Date Issued Assigned" + dateIssued);


                    // Text values are cut to fixed maximum lengths: 13 for the ticket number, 20
                    // for the client, 4 for the PCC, 3 for the account and status codes, and 255
                    // for the description. For example, a 14-character ticket number keeps its
                    // first 13 characters. The large-family type is stored as its numeric enum
                    // value in invariant culture. New records start unsent, unrefunded and with an
                    // empty refund amount.
                    var ticket = new Ticket
                    {
                        OldTicket = oldTicket,
                        ResidenceQuery = residenceQuery,
                        Ticketed = !error,
                        TicketNumber = request.TicketNumber.Length > 13 ? request.TicketNumber.Substring(0, 13) : request.TicketNumber,
                        TicketNumberReceived = dateIssued,
                        TicketNumberResponded = System.DateTime.Now,
                        Ip = ip,
                        ClientId = clientId.Length > 20 ? clientId.Substring(0, 20) : clientId,
                        Pcc = pcc.Length > 4 ? pcc.Substring(0, 4) : pcc,
                        AirlineAccountCode = request.AirlineAccountCode.Length > 3 ? request.AirlineAccountCode.Substring(0, 3) : request.AirlineAccountCode,
                        ServiceFee = request.ServiceFee,
                        LargeFamily = ((int)request.LargeFamilyType).ToString(CultureInfo.InvariantCulture),
                        StatusCode = response.StatusCode.Length > 3 ? response.StatusCode.Substring(0, 3) : response.StatusCode,
                        StatusDescription = response.StatusDescription.Length > 255 ? response.StatusDescription.Substring(0, 255) : response.StatusDescription,
                        Taxes = request.Taxes,
                        FormOfPayment = request.FormOfPayment,
                        BaseAmount = request.BaseAmount,
                        MunicipalCode = request.MunicipalCode,
                        PnrName = request.PnrName,
                        BaseRate = request.BaseRate,
                        Sent = false,                       
                        Refunded = false,
                        RefundAmount = string.Empty
                    };

                    TraceHelper.VerboseMessage("Ticket created");

                    // A passenger is attached to every saved ticket. Its document type is stored
                    // as the enum's ToString text.
                    var passenger = new Person
                    {
                        Name = request.PassengerName,
                        DocumentNumber = request.PassengerDocumentNumber,
                        DocumentType = request.PassengerDocumentType.ToString()
                    };

                    ticket.Passenger = passenger;

                    // A third person is attached only when both the name and the document number
                    // are non-empty. Its document type is not checked.
                    if (!string.IsNullOrEmpty(request.ThirdPersonName) && !string.IsNullOrEmpty(request.ThirdPersonDocumentNumber))
                    {
                        var thirdPerson = new Person
                        {
                            Name = request.ThirdPersonName,
                            DocumentNumber = request.ThirdPersonDocumentNumber,
                            DocumentType = request.ThirdPersonDocumentType.ToString()
                        };

                        ticket.ThirdPerson = thirdPerson;
                    }

                    TraceHelper.VerboseMessage(ClientId, Pcc, string.Format(ticketMessagePattern, "Saving ticket to database", request.Key, request.PluginVersion));
                    // If adding or saving fails, the error is traced with the request key and
                    // plugin version and then rethrown. The caller gets the exception instead of a
                    // response.
                    try
                    {
                        container.AddToTicketSet(ticket);
                        container.SaveChanges();
                        TraceHelper.VerboseMessage("Ticket saved");
                    }
                    catch (Exception exc)
                    {
                        TraceHelper.ErrorMessage(ClientId, Pcc, string.Format(ticketMessagePattern, "ERROR saving ticket to database", request.Key, request.PluginVersion), exc);
                        throw;
                    }
                }                
            }
            else
            {
                TraceHelper.VerboseMessage(ClientId, Pcc, string.Format(ticketMessagePattern, "The Request used is NOT valid.", request.Key, request.PluginVersion));
            }

            // This is traced on both the valid and the invalid path, so every returned status
            // appears in the trace.
            TraceHelper.VerboseMessage(ClientId, Pcc, string.Format(ticketMessagePattern, string.Format("Ticket Response. StatusCode: {0} StatusDescription: {1}", this.response.StatusCode, this.response.StatusDescription), request.Key, request.PluginVersion));
            return this.response;
        }
        #endregion
        #endregion

        #region Private Methods

        #region IsValidTicketRequest

        /// <summary>
        /// Validates the Ticketing request. 
        /// </summary>
        /// <param name="request">
        /// Request in format <see cref="TicketingRequestCompositeType"/>
        /// </param>
        /// <returns>
        /// If the request is valid return true if not false
        /// </returns>
        private bool IsValidTicketRequest(TicketingRequestCompositeType request)
        {
            // The checks run in order, and the first one that fails sets its code and description
            // on the response. Later checks never overwrite it.
            bool retVal = false;

            // An empty key gets a message that depends on the key type. A LargeFamily key type has
            // no case here, so it falls to the generic invalid-request status.
            if (string.IsNullOrWhiteSpace(request.Key))
            {
                switch (request.KeyType)
                {
                    case KeyType.SaraRecordLocator:
                        response.StatusCode = Resources.KEY_SARARECORDLOCATOR_REQUIRED_CODE;
                        response.StatusDescription = Resources.KEY_SARARECORDLOCATOR_REQUIRED_DESCRIPTION;
                        break;
                    case KeyType.TicketNumber:
                        response.StatusCode = Resources.KEY_OLDTICKETNUMBER_REQUIRED_CODE;
                        response.StatusDescription = Resources.KEY_OLDTICKETNUMBER_REQUIRED_DESCRIPTION;
                        break;
                    case KeyType.Undefined:
                        response.StatusCode = Resources.KEYTYPE_REQUIRED_CODE;
                        response.StatusDescription = Resources.KEYTYPE_REQUIRED_DESCRIPTION;
                        break;
                    default:
                        response.StatusCode = Resources.INVALID_REQUEST_CODE;
                        response.StatusDescription = Resources.INVALID_REQUEST_DESCRIPTION;
                        break;
                }
            }
            else if (string.IsNullOrWhiteSpace(request.TicketNumber))
            {
                response.StatusCode = Resources.TICKETNUMBER_REQUIRED_CODE;
                response.StatusDescription = Resources.TICKETNUMBER_REQUIRED_DESCRIPTION;
            }
            else if (request.KeyType != KeyType.LargeFamily && string.IsNullOrWhiteSpace(request.ValidationHashCode))
            {
                response.StatusCode = Resources.VALIDATIONHASHCODE_REQUIRED_CODE;
                response.StatusDescription = Resources.VALIDATIONHASHCODE_REQUIRED_DESCRIPTION;
            }
            else if (!request.ServiceFee.HasValue)
            {
                response.StatusCode = Resources.SERVICEFEE_REQUIRED_CODE;
                response.StatusDescription = Resources.SERVICEFEE_REQUIRED_DESCRIPTION;                
            }
            else if (request.ServiceFee.ToString().Length > 6)
            {
                response.StatusCode = Resources.INVALID_SERVICEFEE_CODE;
                response.StatusDescription = Resources.INVALID_SERVICEFEE_DESCRIPTION;
            }
            else if (string.IsNullOrWhiteSpace(request.AirlineAccountCode))
            {
                response.StatusCode = Resources.AIRLINEACCOUNTCODE_REQUIRED_CODE;
                response.StatusDescription = Resources.AIRLINEACCOUNTCODE_REQUIRED_DESCRIPTION;
            }
            else if (!Regex.IsMatch(request.AirlineAccountCode, "^[0-9]{3}$"))
            {
                response.StatusCode = Resources.INVALID_AIRLINEACCOUNTCODE_CODE;
                response.StatusDescription = Resources.INVALID_AIRLINEACCOUNTCODE_DESCRIPTION;
            }
            else if (request.KeyType == KeyType.Undefined)
            {
                response.StatusCode = Resources.KEYTYPE_REQUIRED_CODE;
                response.StatusDescription = Resources.KEYTYPE_REQUIRED_DESCRIPTION;
            }
            else if (string.IsNullOrEmpty(request.PassengerName))
            {
                response.StatusCode = Resources.PASSENGERNAME_REQUIRED_CODE;
                response.StatusDescription = Resources.PASSENGERNAME_REQUIRED_DESCRIPTION;
            }
            else if (string.IsNullOrEmpty(request.PassengerDocumentNumber))
            {
                response.StatusCode = Resources.PASSENGERDOCUMENTNUMBER_REQUIRED_CODE;
                response.StatusDescription = Resources.PASSENGERDOCUMENTNUMBER_REQUIRED_DESCRIPTION;
            }
            else
            {
                retVal = true;
            }

            return retVal;
        }
        #endregion

        #region RetrieveTicketInformation

        /// <summary>
        /// Searches for query executed and return a ticketing response.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="container">
        /// The container.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        /// <param name="oldTicket">
        /// The old Ticket.
        /// </param>
        /// <returns>
        /// Validation Information <see cref="ResidenceQuery"/>.
        /// </returns>
        private ResidenceQuery RetrieveTicketInformation(TicketingRequestCompositeType request, ref bool error, ref Ticket oldTicket, DataModelContainer container)
        {             

            // The helper's result is used only in the TicketNumber branch, where it filters
            // residence queries on their Queried flag.
            bool queried = CommonHelper.HasBeenQueriedTheRequest(request.ValidationHashCode);
            ResidenceQuery residenceQuery = null;

            switch (request.KeyType)
            {
                // For a SARA record locator, the error is cleared only when GetQuery finds a
                // matching, non-voided residence query.
                case KeyType.SaraRecordLocator:
                    residenceQuery = GetQuery(container, request);

                    if (residenceQuery == null)
                    {
                        response.StatusCode = Resources.INVALID_SARARECORDLOCATOR_HASHCODE_CODE;
                        response.StatusDescription = Resources.INVALID_SARARECORDLOCATOR_HASHCODE_DESCRIPTION;                        
                    }
                    else
                    {
                        error = false;
                        response.StatusCode = Resources.TICKETING_OK_CODE;
                        response.StatusDescription = Resources.TICKETING_OK_DESCRIPTION;
                    }

                    break;

                case KeyType.TicketNumber:
                    // An old ticket counts only if its number equals the request key, it was
                    // ticketed, and its residence query has no voided void.
                    oldTicket = container.TicketSet.FirstOrDefault(ticketQuery => ticketQuery.TicketNumber == request.Key && ticketQuery.Ticketed && !ticketQuery.ResidenceQuery.Voids.Any(b => b.Voided));

                    // The matches are ordered by Id and loaded into memory before LastOrDefault
                    // runs, so the match with the highest Id wins.
                    residenceQuery = container.ResidenceQuerySet.Where(
                        query =>
                        query.HashCode == request.ValidationHashCode && query.Queried == queried && !query.Voids.Any(a => a.Voided))
                        .OrderBy(x => x.Id).ToList().LastOrDefault();

                    // The error is cleared when either the old ticket or the residence query was
                    // found. The status, however, depends only on the old ticket, so a ticket can
                    // be saved as ticketed while carrying the invalid-old-ticket status if only
                    // the residence query matched.
                    error = oldTicket == null && residenceQuery == null;
                    if (oldTicket == null)
                    {
                        response.StatusCode = Resources.INVALID_OLDTICKETNUMBER_HASHCODE_CODE;
                        response.StatusDescription = Resources.INVALID_OLDTICKETNUMBER_HASHCODE_DESCRIPTION;
                    }
                    else
                    {
                        response.StatusCode = Resources.REISSUE_TICKETING_OK_CODE;
                        response.StatusDescription = Resources.REISSUE_TICKETING_OK_DESCRIPTION;
                    }

                    break;

                case KeyType.LargeFamily:
                    // The large-family path always succeeds and returns no residence query. Any
                    // earlier ticket with the key's number makes this a reissue, whether or not
                    // that ticket was ticketed or voided.
                    error = false;
                    oldTicket = container.TicketSet.FirstOrDefault(
                                    ticketQuery => ticketQuery.TicketNumber == request.Key);

                    if (oldTicket == null)
                    {
                        response.StatusCode = Resources.LARGE_FAMILY_TICKET_OK_CODE;
                        response.StatusDescription = Resources.LARGE_FAMILY_TICKET_OK_DESCRIPTION;
                    }
                    else
                    {
                        response.StatusCode = Resources.LARGE_FAMILY_REISSUE_TICKET_OK_CODE;
                        response.StatusDescription = Resources.LARGE_FAMILY_REISSUE_TICKET_OK_DESCRIPTION;
                    }

                    break;
            }

            // A key type with no case here leaves error, oldTicket and the response status
            // untouched and returns null.
            return residenceQuery;
        }
        #endregion

        #region GetQuery
        /// <summary>
        /// Gets the validation information that relates to the sara record locator.
        /// </summary>
        /// <param name="container">
        /// The container.
        /// </param>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// Returns the residence query.
        /// </returns>
        private ResidenceQuery GetQuery(DataModelContainer container, TicketingRequestCompositeType request)
        {
            // A candidate must match the locator, hash code and base amount and must have no
            // voided void. Ordering by Id puts the newest match last.
            List<ResidenceQuery> queries = container.ResidenceQuerySet.Where(residenceQuery => residenceQuery.SaraRecordLocator == request.Key && residenceQuery.HashCode == request.ValidationHashCode && residenceQuery.BaseAmount == request.BaseAmount &&  !residenceQuery.Voids.Any(a => a.Voided)).OrderBy(x => x.Id).ToList();

            ResidenceQuery validation = null;

            // With several matches, the newest one that has no ticket yet is preferred. For
            // example, with Ids 5 (no ticket) and 8 (ticketed), Id 5 is chosen.
            if (queries.Count() > 1)
            {
                validation = queries.LastOrDefault(x => x.Ticket == null);
            }

            if (validation == null)
            {
                // This fallback covers a single match, which is returned even if it is already
                // ticketed, and the case where every match is ticketed, where the highest Id is
                // returned. With no matches the result is null.
                validation = queries.LastOrDefault();
            }

            return validation;
        }
        #endregion

        #endregion
    }
}

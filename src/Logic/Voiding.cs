/*
 * Records the void of a ticket after a residence query. DoVoid validates the request, finds the
 * earlier query by record locator and hash code or by ticket number, stores a Void row with the
 * outcome and returns the status. The private response field is shared by the three methods:
 * IsValidVoidRequest and RetrieveVoidInformation write their status code and description into it,
 * and DoVoid copies those into the stored row and returns it. ClientId and Pcc are set at the
 * start of each call so every trace line carries them.
 */
namespace Fenvato.SpanishResidenceValidation.Logic
{
    using System;
    using System.Data.Objects;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;

    using Fenvato.SpanishResidenceValidation.DataModel;
    using Fenvato.SpanishResidenceValidation.Helpers;
    using Fenvato.SpanishResidenceValidation.Models;
    using static Fenvato.SpanishResidenceValidation.Models.Enumerations;
    using Fenvato.SpanishResidenceValidation.Properties;

    /// <summary>
    /// TicketVoiding class
    /// </summary>
    public class Voiding
    {
        /// <summary>
        /// Voiding response (with only Statuses)
        /// </summary>
        private VoidingResponseCompositeType response;

        /// <summary>
        /// External ClientId. Exists because tracing purposes.
        /// </summary>
        public string ClientId;

        /// <summary>
        /// External PCC (Pseudo City Code). Exists because tracing purposes.
        /// </summary>
        public string Pcc;

        /// <summary>
        /// This method registers the void of a ticket identified by SaraRecordLocator or TicketNumber
        /// </summary>
        /// <param name="request">void request with the key of the ticket to void</param>
        /// <param name="clientId">ClientId desired by call to method <c>DoTicketVoiding</c></param>
        /// <param name="pcc">PCC desired by call to method <c>DoTicketVoiding</c></param>
        /// <returns>Object with the status of the void</returns>
        internal VoidingResponseCompositeType DoVoid(VoidingRequestCompositeType request, string clientId, string pcc)
        {
            this.ClientId = clientId;
            this.Pcc = pcc;

            // A fresh response for each call keeps statuses from an earlier call on the same
            // instance from carrying over into this one.
            this.response = new VoidingResponseCompositeType();
            // Taken before validation and lookup, so VoidReceived and VoidResponded bracket the
            // time spent handling the request.
            DateTime voidReceived = DateTime.Now;

            if (this.IsValidVoidRequest(request))
            {
                using (var container = new DataModelContainer())
                {
                    // Besides returning the matched query, this call sets the response status that
                    // the Void row below stores, so it must run before the row is built.
                    ResidenceQuery result = this.RetrieveVoidInformation(request, pcc, container);

                    // The trace shows the matched query's locator, or NOT FOUND when no query
                    // matched.
                    TraceHelper.InformationMessage(this.ClientId, this.Pcc, result != null ? string.Format("Void received. ClientId: {0} PCC: {1} Query: {2} Version: {3}", clientId, pcc, result.SaraRecordLocator, request.PluginVersion) : string.Format("Void received. ClientId: {0} PCC: {1} Query: {2} Version: {3}", clientId, pcc, "NOT FOUND", request.PluginVersion));

                    // A row is written even when no query matched: ResidenceQueries is then null,
                    // Voided is false and the status holds the not-found code. Ip is empty when
                    // there is no current HTTP context.
                    var voidDataModel = new DataModel.Void
                    {
                        ResidenceQueries = result,
                        Voided = result != null,
                        VoidReceived = voidReceived,
                        VoidResponded = DateTime.Now,
                        Ip = HttpContext.Current == null ? string.Empty : HttpContext.Current.Request.UserHostAddress,
                        ClientId = clientId,
                        Pcc = pcc,
                        VoidReason = request.VoidReason,
                        StatusCode = this.response.StatusCode,
                        StatusDescription = this.response.StatusDescription
                    };

                    container.AddToVoidSet(voidDataModel);
                    // Saved inside the using block while the context is still open; invalid
                    // requests never reach this point and leave no row.
                    container.SaveChanges();
                }
            }
            else
            {
                TraceHelper.VerboseMessage(this.ClientId, this.Pcc, "The Request used is NOT valid.");
            }

            // Logged on both paths, so invalid requests also trace the status that validation set.
            TraceHelper.VerboseMessage(this.ClientId, this.Pcc, string.Format("Voiding Response. StatusCode: {0} StatusDescription: {1}", this.response.StatusCode, this.response.StatusDescription));

            return this.response;
        }

        /// <summary>
        /// Check if the void request is valid
        /// </summary>
        /// <param name="request">object with information to identify the ticket to void</param>
        /// <returns><c>true</c>If request is correct, 
        /// <c>false</c> if some required data has not been set 
        /// or the key does not have a valid format</returns>
        private bool IsValidVoidRequest(VoidingRequestCompositeType request)
        {
            // Checks run in a fixed order and only the first failure sets the response status, so
            // a request with several problems reports just the earliest one.
            var isValid = false;

            if (request.KeyType == KeyType.Undefined)
            {
                this.response.StatusCode = Resources.KEYTYPE_REQUIRED_CODE;
                this.response.StatusDescription = Resources.KEYTYPE_REQUIRED_DESCRIPTION;
            }
            else if (string.IsNullOrWhiteSpace(request.Key))
            {
                // The missing-key status depends on the key type; the default branch sets nothing.
                switch (request.KeyType)
                {
                    case KeyType.SaraRecordLocator:
                        this.response.StatusCode = Resources.KEY_SARARECORDLOCATOR_REQUIRED_CODE;
                        this.response.StatusDescription = Resources.KEY_SARARECORDLOCATOR_REQUIRED_DESCRIPTION;
                        break;
                    case KeyType.TicketNumber:
                        this.response.StatusCode = Resources.KEY_TICKETNUMBER_REQUIRED_CODE;
                        this.response.StatusDescription = Resources.KEY_TICKETNUMBER_REQUIRED_DESCRIPTION;
                        break;
                    default:
                        break;
                }
            }
            else if (request.KeyType == KeyType.TicketNumber && !Regex.IsMatch(request.Key, "^\\w{13}$"))
            {
                // A ticket number must be exactly 13 word characters (letters, digits or
                // underscore). "1234567890123" passes, while "123-4567890123" or a 12-character
                // value fails.
                this.response.StatusCode = Resources.INVALID_TICKETNUMBER_CODE;
                this.response.StatusDescription = Resources.INVALID_TICKETNUMBER_DESCRIPTION;
            }
            else if (request.KeyType == KeyType.SaraRecordLocator && !Regex.IsMatch(request.Key, "^\\w{10}$"))
            {
                // A record locator must be exactly 10 word characters, so an 11-character value
                // fails here.
                this.response.StatusCode = Resources.INVALID_SARARECORDLOCATOR_CODE;
                this.response.StatusDescription = Resources.INVALID_SARARECORDLOCATOR_DESCRIPTION;
            }
            else if (string.IsNullOrWhiteSpace(request.VoidReason))
            {
                // A void reason is required for both key types.
                this.response.StatusCode = Resources.VOIDREASON_REQUIRED_CODE;
                this.response.StatusDescription = Resources.VOIDREASON_REQUIRED_DESCRIPTION;
            }
            else if (request.KeyType == KeyType.SaraRecordLocator && string.IsNullOrWhiteSpace(request.ValidationHashCode))
            {
                // Only record locator voids need the hash code, because their lookup matches on
                // it; ticket number voids are found by number alone.
                this.response.StatusCode = Resources.VALIDATIONHASHCODE_REQUIRED_CODE;
                this.response.StatusDescription = Resources.VALIDATIONHASHCODE_REQUIRED_DESCRIPTION;
            }
            else
            {
                isValid = true;
            }

            if (!isValid)
            {
                TraceHelper.VerboseMessage(this.ClientId, this.Pcc, "Void NOT Valid: " + this.response.StatusDescription);
            }

            return isValid;
        }

        /// <summary>
        /// This method checks if the void may be valid, i.e. if the request (void) is made for a previous query.
        /// </summary>
        /// <param name="request">Void request</param>
        /// <param name="pcc">from request attribute</param>
        /// <param name="container">Data access object container from which to search</param>
        /// <returns>Previous query registered (if any) related to void</returns>
        private ResidenceQuery RetrieveVoidInformation(VoidingRequestCompositeType request, string pcc, DataModelContainer container)
        {
            // Returns null when nothing matches, after setting the not-found status for the key
            // type. A match sets the voiding OK status instead.
            ResidenceQuery residenceQuery = null;
            switch (request.KeyType)
            {
                case KeyType.SaraRecordLocator:
                    // First lookup: the same locator and a stored hash code containing the
                    // supplied one. Rows are ordered by Id and read into memory before
                    // LastOrDefault, so the match with the highest Id is returned.
                    residenceQuery = container.ResidenceQuerySet.Where(query => query.SaraRecordLocator == request.Key && query.HashCode.Contains(request.ValidationHashCode)).OrderBy(x => x.Id).ToList().LastOrDefault();

                    if (residenceQuery == null)
                    {
                        // Fallback that ignores the locator: when the supplied hash code has at
                        // least 32 characters, any stored hash code ending with it matches, again
                        // taking the highest Id. A shorter supplied value, say 20 characters,
                        // makes the condition false for every row.
                        residenceQuery = container.ResidenceQuerySet.Where(query => request.ValidationHashCode.Length >= 32 && query.HashCode.EndsWith(request.ValidationHashCode)).OrderBy(x => x.Id).ToList().LastOrDefault();
                    }

                    break;
                case KeyType.TicketNumber:
                    // Only tickets marked as ticketed count. No ordering is applied, so
                    // LastOrDefault takes the last row in whatever order the database returns.
                    residenceQuery = container.TicketSet.Where(a => a.TicketNumber == request.Key && a.Ticketed).Select(x => x.ResidenceQuery).ToList().LastOrDefault();
                    break;
            }

            if (residenceQuery == null)
            {
                // The not-found status tells which key type failed to match.
                switch (request.KeyType)
                {
                    case KeyType.SaraRecordLocator:
                        this.response.StatusCode = Resources.INVALID_SARARECORDLOCATOR_HASHCODE_CODE;
                        this.response.StatusDescription = Resources.INVALID_SARARECORDLOCATOR_HASHCODE_DESCRIPTION;
                        break;
                    case KeyType.TicketNumber:
                        this.response.StatusCode = Resources.INVALID_TICKETNUMBER_HASHCODE_CODE;
                        this.response.StatusDescription = Resources.INVALID_TICKETNUMBER_HASHCODE_DESCRIPTION;
                        break;
                }
            }
            else
            {
                this.response.StatusCode = Resources.VOIDING_OK_CODE;
                this.response.StatusDescription = Resources.VOIDING_OK_DESCRIPTION;
            }

            return residenceQuery;
        }
    }
}

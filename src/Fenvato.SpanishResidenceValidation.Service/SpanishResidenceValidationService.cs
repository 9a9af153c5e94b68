namespace Fenvato.SpanishResidenceValidation
{
    using System;

    using Fenvato.SpanishResidenceValidation.Helpers;
    using Fenvato.SpanishResidenceValidation.Logic;
    using Fenvato.SpanishResidenceValidation.Models;
    using Fenvato.SpanishResidenceValidation.Properties;
    using Fenvato.TravelData.Factory;

    /// <summary>
    /// Sara Web Service: checks each request's authorization token, then runs its job.
    /// </summary>
    public class SpanishResidenceValidationService : ISpanishResidenceValidationService
    {
        /// <summary>
        /// Registers a ticket against a validated residence query.
        /// </summary>
        /// <param name="request">The ticketing request.</param>
        /// <returns>The ticketing status.</returns>
        public TicketingResponseCompositeType DoTicketing(TicketingRequestCompositeType request)
        {
            var response = new TicketingResponseCompositeType();
            if (!IsAuthorized(request, out var statusCode, out var statusDescription))
            {
                response.StatusCode = statusCode;
                response.StatusDescription = statusDescription;
                return response;
            }

            return new Ticketing().DoTicketing(request, AuthorizationHelper.DecryptedToken.ClientId, AuthorizationHelper.DecryptedToken.Pcc);
        }

        /// <summary>
        /// Registers the void of a ticket.
        /// </summary>
        /// <param name="request">The voiding request.</param>
        /// <returns>The voiding status.</returns>
        public VoidingResponseCompositeType DoTicketVoiding(VoidingRequestCompositeType request)
        {
            var response = new VoidingResponseCompositeType();
            if (!IsAuthorized(request, out var statusCode, out var statusDescription))
            {
                response.StatusCode = statusCode;
                response.StatusDescription = statusDescription;
                return response;
            }

            return new Voiding().DoVoid(request, AuthorizationHelper.DecryptedToken.ClientId, AuthorizationHelper.DecryptedToken.Pcc);
        }

        /// <summary>
        /// Registers the refund of a ticket, or cancels it.
        /// </summary>
        /// <param name="request">The refund request.</param>
        /// <returns>The refund status.</returns>
        public RefundResponse DoRefund(RefundRequest request)
        {
            var response = new RefundResponse();
            if (!IsAuthorized(request, out var statusCode, out var statusDescription))
            {
                response.StatusCode = statusCode;
                response.StatusDescription = statusDescription;
                return response;
            }

            return new Refunding().DoRefund(request);
        }

        /// <summary>
        /// Retrieves the check-in data of a ticket.
        /// </summary>
        /// <param name="request">The check-in data request.</param>
        /// <returns>The check-in data.</returns>
        public SsrCkinInformationResponse RetrieveSsrCkinInformation(SsrCkinInformationRequest request)
        {
            var response = new SsrCkinInformationResponse();
            if (!IsAuthorized(request, out var statusCode, out var statusDescription))
            {
                response.StatusCode = statusCode;
                response.StatusDescription = statusDescription;
                return response;
            }

            return new SsrCkinInformation().RetrieveSsrCkinInformation(request);
        }

        /// <summary>
        /// Rewrites the fare construction of a booking file in the reservation system named by the GwsAuthServer setting.
        /// </summary>
        /// <param name="request">The fare construction request.</param>
        /// <returns>The fare construction status.</returns>
        public ModifyFareConstructionResponse ModifyFareConstruction(ModifyFareConstructionRequest request)
        {
            var response = new ModifyFareConstructionResponse();
            if (!IsAuthorized(request, out var statusCode, out var statusDescription))
            {
                response.StatusCode = statusCode;
                response.StatusDescription = statusDescription;
                return response;
            }

            var factory = new GalileoWebServicesFactory(Settings.Default.GwsAuthServer);
            return new FareConstruction().DoFareModification(request, factory, AuthorizationHelper.DecryptedToken.ClientId, AuthorizationHelper.DecryptedToken.Pcc);
        }

        /// <summary>
        /// Checks the authorization token of a request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="statusCode">The AUTH error code when the token is refused.</param>
        /// <param name="statusDescription">The AUTH error description when the token is refused.</param>
        /// <returns>Whether the token is valid.</returns>
        private static bool IsAuthorized(RequestCompositeType request, out string statusCode, out string statusDescription)
        {
            statusCode = Resources.AUTH_ERROR_INVALID_TOKEN_CODE;
            statusDescription = Resources.AUTH_ERROR_INVALID_TOKEN_DESCRIPTION;

            try
            {
                return AuthorizationHelper.AuthorizationTokenValidation(request.AuthorizationToken, Settings.Default.AuthServerServiceDescription);
            }
            catch (Exception exc)
            {
                TraceHelper.ErrorMessage("Authorization token not read", exc);
                statusCode = Resources.AUTH_ERROR_ERROR_DECRYPTING_TOKEN_CODE;
                statusDescription = Resources.AUTH_ERROR_ERROR_DECRYPTING_TOKEN_DESCRIPTION;
                return false;
            }
        }
    }
}

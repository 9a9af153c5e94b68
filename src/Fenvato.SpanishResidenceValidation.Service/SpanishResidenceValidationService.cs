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
            var error = AuthorizationError(request);
            return error == null
                ? new Ticketing().DoTicketing(request, AuthorizationHelper.DecryptedToken.ClientId, AuthorizationHelper.DecryptedToken.Pcc)
                : new TicketingResponseCompositeType { StatusCode = error[0], StatusDescription = error[1] };
        }

        /// <summary>
        /// Registers the void of a ticket.
        /// </summary>
        /// <param name="request">The voiding request.</param>
        /// <returns>The voiding status.</returns>
        public VoidingResponseCompositeType DoTicketVoiding(VoidingRequestCompositeType request)
        {
            var error = AuthorizationError(request);
            return error == null
                ? new Voiding().DoVoid(request, AuthorizationHelper.DecryptedToken.ClientId, AuthorizationHelper.DecryptedToken.Pcc)
                : new VoidingResponseCompositeType { StatusCode = error[0], StatusDescription = error[1] };
        }

        /// <summary>
        /// Registers the refund of a ticket, or cancels it.
        /// </summary>
        /// <param name="request">The refund request.</param>
        /// <returns>The refund status.</returns>
        public RefundResponse DoRefund(RefundRequest request)
        {
            var error = AuthorizationError(request);
            return error == null
                ? new Refunding().DoRefund(request)
                : new RefundResponse { StatusCode = error[0], StatusDescription = error[1] };
        }

        /// <summary>
        /// Retrieves the check-in data of a ticket.
        /// </summary>
        /// <param name="request">The check-in data request.</param>
        /// <returns>The check-in data.</returns>
        public SsrCkinInformationResponse RetrieveSsrCkinInformation(SsrCkinInformationRequest request)
        {
            var error = AuthorizationError(request);
            return error == null
                ? new SsrCkinInformation().RetrieveSsrCkinInformation(request)
                : new SsrCkinInformationResponse { StatusCode = error[0], StatusDescription = error[1] };
        }

        /// <summary>
        /// Rewrites the fare construction of a booking file in the reservation system named by the GwsAuthServer setting.
        /// </summary>
        /// <param name="request">The fare construction request.</param>
        /// <returns>The fare construction status.</returns>
        public ModifyFareConstructionResponse ModifyFareConstruction(ModifyFareConstructionRequest request)
        {
            var error = AuthorizationError(request);
            return error == null
                ? new FareConstruction().DoFareModification(request, new GalileoWebServicesFactory(Settings.Default.GwsAuthServer), AuthorizationHelper.DecryptedToken.ClientId, AuthorizationHelper.DecryptedToken.Pcc)
                : new ModifyFareConstructionResponse { StatusCode = error[0], StatusDescription = error[1] };
        }

        /// <summary>
        /// Checks the authorization token of a request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Null when the token is valid, else the code and description of its AUTH error.</returns>
        private static string[] AuthorizationError(RequestCompositeType request)
        {
            try
            {
                return AuthorizationHelper.AuthorizationTokenValidation(request.AuthorizationToken, Settings.Default.AuthServerServiceDescription)
                    ? null
                    : new[] { Resources.AUTH_ERROR_INVALID_TOKEN_CODE, Resources.AUTH_ERROR_INVALID_TOKEN_DESCRIPTION };
            }
            catch (Exception exc)
            {
                TraceHelper.ErrorMessage("Authorization token not read", exc);
                return new[] { Resources.AUTH_ERROR_ERROR_DECRYPTING_TOKEN_CODE, Resources.AUTH_ERROR_ERROR_DECRYPTING_TOKEN_DESCRIPTION };
            }
        }
    }
}

namespace Fenvato.SpanishResidenceValidation
{
    using System.ServiceModel;

    using Fenvato.SpanishResidenceValidation.Models;

    /// <summary>
    /// Sara Web Service: the jobs on the tickets registered against residence queries.
    /// </summary>
    [ServiceContract]
    public interface ISpanishResidenceValidationService
    {
        /// <summary>
        /// Registers a ticket against a validated residence query.
        /// </summary>
        /// <param name="request">The ticketing request.</param>
        /// <returns>The ticketing status.</returns>
        [OperationContract]
        TicketingResponseCompositeType DoTicketing(TicketingRequestCompositeType request);

        /// <summary>
        /// Registers the void of a ticket.
        /// </summary>
        /// <param name="request">The voiding request.</param>
        /// <returns>The voiding status.</returns>
        [OperationContract]
        VoidingResponseCompositeType DoTicketVoiding(VoidingRequestCompositeType request);

        /// <summary>
        /// Registers the refund of a ticket, or cancels it.
        /// </summary>
        /// <param name="request">The refund request.</param>
        /// <returns>The refund status.</returns>
        [OperationContract]
        RefundResponse DoRefund(RefundRequest request);

        /// <summary>
        /// Retrieves the check-in data of a ticket.
        /// </summary>
        /// <param name="request">The check-in data request.</param>
        /// <returns>The check-in data.</returns>
        [OperationContract]
        SsrCkinInformationResponse RetrieveSsrCkinInformation(SsrCkinInformationRequest request);

        /// <summary>
        /// Rewrites the fare construction of a booking file with the passenger's resident data.
        /// </summary>
        /// <param name="request">The fare construction request.</param>
        /// <returns>The fare construction status.</returns>
        [OperationContract]
        ModifyFareConstructionResponse ModifyFareConstruction(ModifyFareConstructionRequest request);
    }
}

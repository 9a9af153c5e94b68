namespace Fenvato.SpanishResidenceValidation.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Request to the service for a blacklisted carrier
    /// </summary>
    [DataContract]
    public class BlackListedCarrierRequest: RequestCompositeType
    {       
    }
}

using System.Runtime.Serialization;

namespace Fenvato.SpanishResidenceValidation.Models
{
    /// <summary>
    /// This class represents the WCF operation response.
    /// </summary>

    [DataContract]
    public class TicketingResponseCompositeType : ResponseCompositeType
    {
    }   
}

/*
 * Refund reply contract that adds no members to its ResponseCompositeType base.
 */
namespace Fenvato.SpanishResidenceValidation.Models
{
    using System.Runtime.Serialization;
       
    [DataContract]
    public class RefundResponse: ResponseCompositeType
    {
        public RefundResponse()
        {

        }       
    }
}

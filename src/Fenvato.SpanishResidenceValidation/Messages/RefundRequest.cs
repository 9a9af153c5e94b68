/*
 * Carries a refund request as a serializable data contract: three plain text values, each stored
 * in a private field and exposed through a property. Values pass through unchanged, with no
 * checks.
 */
namespace Fenvato.SpanishResidenceValidation.Models
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Only members marked DataMember are serialized under DataContract, so the properties carry
    /// the data and their backing fields do not.
    /// </summary>
    [DataContract]
    public class RefundRequest: RequestCompositeType
    {
        #region Private Fields

        private string ticketNumber;

        private string refundAmount;

        private string action;

        #endregion

        #region Public Properties

        [DataMember]
        public string TicketNumber
        {
            get
            {
                return ticketNumber;
            }

            set
            {
                ticketNumber = value;
            }           
        }

        /// <summary>
        /// The amount is kept as text, so no number format or range is checked; null or empty is
        /// stored as given.
        /// </summary>
        [DataMember]
        public string RefundAmount
        {
            get
            {
                return refundAmount;
            }

            set
            {
                refundAmount = value;
            }
        }

        [DataMember]
        public string Action
        {
            get
            {
                return action;
            }

            set
            {
                action = value;
            }
        }
        #endregion
    }
}

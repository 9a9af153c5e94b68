/*
 * Request contract that adds one serialized ticket number to the members it inherits from
 * RequestCompositeType.
 */
namespace Fenvato.SpanishResidenceValidation.Models
{
    using System.Runtime.Serialization;

    [DataContract]
    public class SsrCkinInformationRequest: RequestCompositeType
    {
        #region Private Fields

        private string ticketNumber;

        #endregion

        #region Public Properties
        /// <summary>
        /// The value is stored exactly as given, with no trimming or format check, and an unset
        /// number serializes as null.
        /// </summary>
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
        #endregion
    }
}

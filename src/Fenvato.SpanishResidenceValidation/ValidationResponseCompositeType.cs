using System.Runtime.Serialization;

namespace Fenvato.SpanishResidenceValidation.Models
{
    /// <summary>
    /// This class represents the WCF operation response.
    /// </summary>
    
    [DataContract]
    public class ValidationResponseCompositeType : ResponseCompositeType
    {
        #region Members (3)

        /// <summary>
        /// Represents the validation hashcode.
        /// </summary>
        private string validationHashCode = string.Empty;
        [DataMember]
        public string ValidationHashCode
        {
            get { return validationHashCode; }
            set { validationHashCode = value; }
        }

        /// <summary>
        /// Represents the warning message.
        /// </summary>
        private string warningMessage = string.Empty;
        [DataMember]
        public string WarningMessage
        {
            get { return warningMessage; }
            set { warningMessage = value; }
        }


        /// <summary>
        /// Represents the retry count.
        /// </summary>
        private int retryCount;
        [DataMember]
        public int RetryCount
        {
            get { return retryCount; }
            set { retryCount = value; }
        }

        #endregion Members   
    }   
}

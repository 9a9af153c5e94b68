using System.Runtime.Serialization;

namespace Fenvato.SpanishResidenceValidation.Models
{
    /// <summary>
    /// This class represents the WCF operation response.
    /// </summary>
    [DataContract]
    public abstract class ResponseCompositeType
    {
        /// <summary>
        /// Represents the operation's final status code.
        /// </summary>
        private string statusCode = string.Empty;
        [DataMember]
        public string StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }

        /// <summary>
        /// Represents the operation's final status description.
        /// </summary>
        private string statusDescription = string.Empty;
        [DataMember]
        public string StatusDescription
        {
            get { return statusDescription; }
            set { statusDescription = value; }
        }
    }
}

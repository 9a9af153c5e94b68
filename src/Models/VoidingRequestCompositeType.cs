using System.Runtime.Serialization;

namespace Fenvato.SpanishResidenceValidation.Models
{
    /// <summary>
    /// This class represents the WCF operation request.
    /// </summary>
    [DataContract]
    public class VoidingRequestCompositeType : RequestCompositeType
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
        /// Represents the key type.
        /// </summary>
        private Enumerations.KeyType keyType;
        [DataMember]
        public Enumerations.KeyType KeyType
        {
            get { return keyType; }
            set { keyType = value; }
        }


        /// <summary>
        /// Represents the void reason.
        /// </summary>
        private string voidReason = string.Empty;
        [DataMember]
        public string VoidReason
        {
            get { return voidReason; }
            set { voidReason = value; }
        }

        #endregion Members
    }   
}

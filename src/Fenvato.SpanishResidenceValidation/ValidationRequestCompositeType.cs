using System;
using System.Runtime.Serialization;

namespace Fenvato.SpanishResidenceValidation.Models
{
    /// <summary>
    /// This class represents the WCF operation request.
    /// </summary>
    [DataContract]
    public class ValidationRequestCompositeType : RequestCompositeType
    {
        #region Members (11)

        /// <summary>
        /// Represents the identification document type.
        /// </summary>
        private Enumerations.IdentificationDocumentType identificationDocumentType = Enumerations.IdentificationDocumentType.Undefined;
        [DataMember]
        public Enumerations.IdentificationDocumentType IdentificationDocumentType
        {
            get { return identificationDocumentType; }
            set { identificationDocumentType = value; }
        }


        /// <summary>
        /// Represents the identification document number.
        /// </summary>
        private string identificationDocumentNumber = string.Empty;
        [DataMember]
        public string IdentificationDocumentNumber
        {
            get { return identificationDocumentNumber; }
            set { identificationDocumentNumber = value; }
        }

        /// <summary>
        /// Represents the identification person name.
        /// </summary>
        private string name = string.Empty;
        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        /// <summary> 
        /// Represents the identification person first lastname.
        /// </summary>
        private string firstLastname = string.Empty;
        [DataMember]
        public string FirstLastname
        {
            get { return firstLastname; }
            set { firstLastname = value; }
        }


        /// <summary>
        /// Represents the identification person second lastname.
        /// </summary>
        private string secondLastname = string.Empty;
        [DataMember]
        public string SecondLastname
        {
            get { return secondLastname; }
            set { secondLastname = value; }
        }


        /// <summary>
        /// Represents the transportation type.
        /// </summary>
        private Enumerations.TransportType transportType;
        [DataMember]
        public Enumerations.TransportType TransportType
        {
            get { return transportType; }
            set { transportType = value; }
        }


        /// <summary>
        /// Represents the origin code.
        /// </summary>
        private string origin = string.Empty;
        [DataMember]
        public string Origin
        {
            get { return origin; }
            set { origin = value; }
        }


        /// <summary>
        /// Represents the destination code.
        /// </summary>
        private string destination = string.Empty;
        [DataMember]
        public string Destination
        {
            get { return destination; }
            set { destination = value; }
        }


        /// <summary>
        /// Represents the base fare amount in case of reissue, to be evaluated by SARA.
        /// </summary>
        private double? baseAmount;
        [DataMember]
        public double? BaseAmount
        {
            get { return baseAmount; }
            set { baseAmount = value; }
        }

        /// <summary>
        /// Represents if is a restriction reissue.
        /// </summary>
        private Boolean isForcedReissue;
        [DataMember]
        public Boolean IsForcedReissue
        {
            get { return isForcedReissue; }
            set { isForcedReissue = value; }
        }
        
        /// <summary>
        /// Represents the municipal code.
        /// </summary>
        private string municipalCode;
        [DataMember]
        public string MunicipalCode
        {
            get { return municipalCode; }
            set { municipalCode = value; }
        }
        #endregion Members    
    }   
}

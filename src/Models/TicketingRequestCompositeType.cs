using System;
using System.Runtime.Serialization;

namespace Fenvato.SpanishResidenceValidation.Models
{
    /// <summary>
    /// This class represents the WCF operation request.
    /// </summary>
    [DataContract]
    public class TicketingRequestCompositeType : RequestCompositeType
    {
        #region Members (19)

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
        /// Represents eticket number in case of KeyType.TicketNumber.
        /// </summary>
        private string ticketNumber = string.Empty;
        [DataMember]
        public string TicketNumber
        {
            get { return ticketNumber; }
            set { ticketNumber = value; }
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
        /// Represents the service fee supported only for large family.
        /// </summary>
        private int? serviceFee;
        [DataMember]
        public int? ServiceFee
        {
            get { return serviceFee; }
            set { serviceFee = value; }
        }


        /// <summary>
        /// Represents the air line account code.
        /// </summary>
        private string airlineAccountCode = string.Empty;
        [DataMember]
        public string AirlineAccountCode
        {
            get { return airlineAccountCode; }
            set { airlineAccountCode = value; }
        }


        /// <summary>
        /// Represents the large family type.
        /// </summary>
        private Enumerations.LargeFamilyType largeFamilyType;
        [DataMember]
        public Enumerations.LargeFamilyType LargeFamilyType
        {
            get { return largeFamilyType; }
            set { largeFamilyType = value; }
        }

        /// <summary>
        /// Represents the form of payment.
        /// </summary>
        private string formOfPayment;
        [DataMember]
        public string FormOfPayment
        {
            get { return formOfPayment; }
            set { formOfPayment = value; }
        }

        /// <summary>
        /// Represents the passenger name.
        /// </summary>
        private string passengerName;
        [DataMember]
        public string PassengerName
        {
            get { return passengerName; }
            set { passengerName = value; }
        }


        /// <summary>
        /// Represents the identification document type.
        /// </summary>
        private Enumerations.IdentificationDocumentType passengerDocumentType;
        [DataMember]
        public Enumerations.IdentificationDocumentType PassengerDocumentType
        {
            get { return passengerDocumentType; }
            set { passengerDocumentType = value; }
        }


        /// <summary>
        /// Represents the identification document number.
        /// </summary>
        private string passengerDocumentNumber;
        [DataMember]
        public string PassengerDocumentNumber
        {
            get { return passengerDocumentNumber; }
            set { passengerDocumentNumber = value; }
        }


        /// <summary>
        /// Represents the third person name.
        /// </summary>
        private string thirdPersonName;
        [DataMember]
        public string ThirdPersonName
        {
            get { return thirdPersonName; }
            set { thirdPersonName = value; }
        }


        /// <summary>
        /// Represents the third person identification document type.
        /// </summary>
        private Enumerations.IdentificationDocumentType thirdPersonDocumentType;
        [DataMember]
        public Enumerations.IdentificationDocumentType ThirdPersonDocumentType
        {
            get { return thirdPersonDocumentType; }
            set { thirdPersonDocumentType = value; }
        }


        /// <summary>
        /// Represents the third person identification document number.
        /// </summary>
        private string thirdPersonDocumentNumber;
        [DataMember]
        public string ThirdPersonDocumentNumber
        {
            get { return thirdPersonDocumentNumber; }
            set { thirdPersonDocumentNumber = value; }
        }


        /// <summary>
        /// Represents the base fare amount in case of reissue, to be evaluated by SARA.
        /// </summary>
        private double baseAmount;
        [DataMember]
        public double BaseAmount
        {
            get { return baseAmount; }
            set { baseAmount = value; }
        }

        /// <summary>
        /// Represents gross value of taxes applied, INCLUDING THE SARA TAX, to be evaluated by SARA.
        /// </summary>
        private string taxes;
        [DataMember]
        public string Taxes
        {
            get { return taxes; }
            set { taxes = value; }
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

        /// <summary>
        /// Represents the pnr name.
        /// </summary>
        private string pnrName;
        [DataMember]
        public string PnrName
        {
            get { return pnrName; }
            set { pnrName = value; }
        }

        /// <summary>
        /// Represents the base fare rate.
        /// </summary>
        private string baseRate;
        [DataMember]
        public string BaseRate
        {
            get { return baseRate; }
            set { baseRate = value; }
        }

        /// <summary>
        /// Represents the issued date.
        /// </summary>
        private DateTime? issuedDate;
        [DataMember]
        public DateTime? IssuedDate
        {
            get { return issuedDate; }
            set { issuedDate = value; }
        }
        #endregion Members
    }  
}

using System;
using System.Runtime.Serialization;

namespace Fenvato.SpanishResidenceValidation.Models
{
    /// <summary>
    /// This class represents the WCF operation request.
    /// </summary>
    [DataContract]
    public class ModifyFareConstructionRequest : RequestCompositeType
    {
        private string bookingFile;

        /// <summary>
        /// Represents the PNR ID.
        /// </summary>
        [DataMember]
        public string BookingFile
        {
            get { return bookingFile; }
            set { bookingFile = value; }
        }

        private int passengerNumber;
        /// <summary>
        /// Represents the passenger number.
        /// </summary>
        [DataMember]
        public int PassengerNumber
        {
            get { return passengerNumber; }
            set { passengerNumber = value; }
        }

        private int filedFareNumber;
        /// <summary>
        /// Represents the filed fare number.
        /// </summary>
        [DataMember]
        public int FiledFareNumber
        {
            get { return filedFareNumber; }
            set { filedFareNumber = value; }
        }

        private string hashCode;
        [DataMember]
        public string HashCode
        {
            get { return hashCode; }
            set { hashCode = value; }
        }
    }
}

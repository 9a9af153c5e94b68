/*
 * Reply contract that holds ticket, passenger, route, identity document, residence and status
 * details as plain strings, plus a found flag. Each property passes straight through to its
 * private field with no validation or conversion, so any formatting or parsing falls to whoever
 * fills or reads it. The DataContract and DataMember attributes make the serializer write only the
 * properties, not the fields, and with no Order set they are emitted in alphabetical order. It
 * declares no base type, so none of the ResponseCompositeType members used by other replies travel
 * with it.
 */
namespace Fenvato.SpanishResidenceValidation.Models
{
    using System.Runtime.Serialization;
    [DataContract]
    public class SsrCkinInformationResponse
    {
        #region Private Fields       

        private string ticketNumber;

        private string paxNumber;
        
        private string origin;
        
        private string destination;
        
        private string documentType;
        
        private string documentNumber;

        private string municipalCode;

        private string residentCertificate;

        private string serviceFee;

        private string statusCode;

        private string statusDescription;

        private string hashCode;

        /// <summary>
        /// Defaults to false, so a response built without setting it reports that no ticket was
        /// found.
        /// </summary>
        private bool ticketFound;
        #endregion

        #region Public Properties

        /// <summary>
        /// String members left unset are null and, since EmitDefaultValue is not turned off, they
        /// still appear in the serialized output as nil elements.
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

        [DataMember]
        public string PaxNumber
        {
            get
            {
                return paxNumber;
            }

            set
            {
                paxNumber = value;
            }
        }


        [DataMember]
        public string Origin
        {
            get
            {
                return origin;
            }

            set
            {
                origin = value;
            }
        }


        [DataMember]
        public string Destination
        {
            get
            {
                return destination;
            }

            set
            {
                destination = value;
            }
        }


        [DataMember]
        public string DocumentType
        {
            get
            {
                return documentType;
            }

            set
            {
                documentType = value;
            }
        }


        [DataMember]
        public string DocumentNumber
        {
            get
            {
                return documentNumber;
            }

            set
            {
                documentNumber = value;
            }
        }

        [DataMember]
        public string MunicipalCode
        {
            get
            {
                return municipalCode;
            }

            set
            {
                municipalCode = value;
            }
        }

        [DataMember]
        public string ResidentCertificate
        {
            get
            {
                return residentCertificate;
            }

            set
            {
                residentCertificate = value;
            }
        }

        /// <summary>
        /// Kept as text with no numeric parsing here, so a value such as "12.50" is carried exactly
        /// as written.
        /// </summary>
        [DataMember]
        public string ServiceFee
        {
            get
            {
                return serviceFee;
            }

            set
            {
                serviceFee = value;
            }
        }

        /// <summary>
        /// Status code and description are independent strings; nothing here keeps them consistent
        /// with each other or with TicketFound.
        /// </summary>
        [DataMember]
        public string StatusCode
        {
            get
            {
                return statusCode;
            }

            set
            {
                statusCode = value;
            }
        }

        [DataMember]
        public string StatusDescription
        {
            get
            {
                return statusDescription;
            }

            set
            {
                statusDescription = value;
            }
        }

        /// <summary>
        /// A plain string member that is unrelated to object.GetHashCode, which this class does not
        /// override.
        /// </summary>
        [DataMember]
        public string HashCode
        {
            get
            {
                return hashCode;
            }

            set
            {
                hashCode = value;
            }
        }

        /// <summary>
        /// Being a bool, it is written on every serialization as either true or false, never left
        /// out or null.
        /// </summary>
        [DataMember]
        public bool TicketFound
        {
            get
            {
                return ticketFound;
            }

            set
            {
                ticketFound = value;
            }
        }       
        #endregion
    }
}

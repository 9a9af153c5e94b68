using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fenvato.SpanishResidenceValidation.Models
{
    /// <summary>
    /// This class represents the WCF operation response.
    /// </summary>

    [DataContract]
    public class BlackListedCarrierResponse : RequestCompositeType
    {
        /// <summary>
        /// Represents the black listed account code prefix.
        /// </summary>
        [DataMember]
        public String AccountPrefix { get; set; }

        /// <summary>
        /// Indicate whether the carrier is blacklisted (TRUE).
        /// </summary>
        [DataMember]
        public Boolean BlackListedCarrier { get; set; }

        /// <summary>
        /// Represents the carrier iata code.
        /// </summary>
        [DataMember]
        public String IataCode { get; set; }

        /// <summary>
        /// Represents the list of black listed carriers.
        /// </summary>
        [DataMember]
        public List<BlackListedCarrierResponse> BlackListedCarrierResponseList { get; set; }

    }
}

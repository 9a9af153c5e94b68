namespace Fenvato.SpanishResidenceValidation.DataModel
{
    using System;

    /// <summary>
    /// A void received for a residence query.
    /// </summary>
    public class Void
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the voided residence query.
        /// </summary>
        public ResidenceQuery ResidenceQueries { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the residence query was found and voided.
        /// </summary>
        public bool Voided { get; set; }

        /// <summary>
        /// Gets or sets when the void was received.
        /// </summary>
        public DateTime VoidReceived { get; set; }

        /// <summary>
        /// Gets or sets when the void was responded.
        /// </summary>
        public DateTime VoidResponded { get; set; }

        /// <summary>
        /// Gets or sets the caller's IP.
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        /// Gets or sets the client identifier.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets the Pseudo City Code.
        /// </summary>
        public string Pcc { get; set; }

        /// <summary>
        /// Gets or sets the void reason.
        /// </summary>
        public string VoidReason { get; set; }

        /// <summary>
        /// Gets or sets the status code responded.
        /// </summary>
        public string StatusCode { get; set; }

        /// <summary>
        /// Gets or sets the status description responded.
        /// </summary>
        public string StatusDescription { get; set; }
    }
}

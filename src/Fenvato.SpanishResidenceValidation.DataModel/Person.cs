namespace Fenvato.SpanishResidenceValidation.DataModel
{
    /// <summary>
    /// A passenger or third person named in a ticket.
    /// </summary>
    public class Person
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the identification document number.
        /// </summary>
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Gets or sets the identification document type.
        /// </summary>
        public string DocumentType { get; set; }
    }
}

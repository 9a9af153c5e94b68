namespace Fenvato.SpanishResidenceValidation.DataModel
{
    using System.Collections.Generic;
    using System.Linq;

    using Microsoft.EntityFrameworkCore.Infrastructure;

    /// <summary>
    /// A residence validation query, written by the residence-validation part.
    /// </summary>
    public class ResidenceQuery
    {
        /// <summary>
        /// Loads the navigations read after a query.
        /// </summary>
        private readonly ILazyLoader lazyLoader;

        /// <summary>
        /// The tickets registered against the query.
        /// </summary>
        private ICollection<Ticket> tickets;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResidenceQuery"/> class.
        /// </summary>
        public ResidenceQuery()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResidenceQuery"/> class, as the container materializes it.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        private ResidenceQuery(ILazyLoader lazyLoader)
        {
            this.lazyLoader = lazyLoader;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the SARA record locator.
        /// </summary>
        public string SaraRecordLocator { get; set; }

        /// <summary>
        /// Gets or sets the validation hash code.
        /// </summary>
        public string HashCode { get; set; }

        /// <summary>
        /// Gets or sets the base fare amount.
        /// </summary>
        public double? BaseAmount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SARA was queried.
        /// </summary>
        public bool Queried { get; set; }

        /// <summary>
        /// Gets or sets the origin code.
        /// </summary>
        public string Origin { get; set; }

        /// <summary>
        /// Gets or sets the destination code.
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// Gets or sets the validation status code.
        /// </summary>
        public string StatusCode { get; set; }

        /// <summary>
        /// Gets or sets the validation status description.
        /// </summary>
        public string StatusDescription { get; set; }

        /// <summary>
        /// Gets or sets the voids received for the query.
        /// </summary>
        public ICollection<Void> Voids { get; set; }

        /// <summary>
        /// Gets or sets the tickets registered against the query: a query may be ticketed again.
        /// </summary>
        public ICollection<Ticket> Tickets
        {
            get { return this.lazyLoader.Load(this, ref this.tickets); }
            set { this.tickets = value; }
        }

        /// <summary>
        /// Gets a ticket registered against the query, or null when it has none.
        /// </summary>
        public Ticket Ticket
        {
            get { return this.Tickets?.LastOrDefault(); }
        }
    }
}

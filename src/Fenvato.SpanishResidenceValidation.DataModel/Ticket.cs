namespace Fenvato.SpanishResidenceValidation.DataModel
{
    using System;

    using Microsoft.EntityFrameworkCore.Infrastructure;

    /// <summary>
    /// A ticket registered against a residence query.
    /// </summary>
    public class Ticket
    {
        /// <summary>
        /// Loads the navigations read after a query.
        /// </summary>
        private readonly ILazyLoader lazyLoader;

        /// <summary>
        /// The residence query of the ticket.
        /// </summary>
        private ResidenceQuery residenceQuery;

        /// <summary>
        /// The passenger of the ticket.
        /// </summary>
        private Person passenger;

        /// <summary>
        /// Initializes a new instance of the <see cref="Ticket"/> class.
        /// </summary>
        public Ticket()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Ticket"/> class, as the container materializes it.
        /// </summary>
        /// <param name="lazyLoader">The lazy loader.</param>
        private Ticket(ILazyLoader lazyLoader)
        {
            this.lazyLoader = lazyLoader;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the ticket that this one reissues.
        /// </summary>
        public Ticket OldTicket { get; set; }

        /// <summary>
        /// Gets or sets the residence query of the ticket.
        /// </summary>
        public ResidenceQuery ResidenceQuery
        {
            get { return this.lazyLoader.Load(this, ref this.residenceQuery); }
            set { this.residenceQuery = value; }
        }

        /// <summary>
        /// Gets or sets the passenger.
        /// </summary>
        public Person Passenger
        {
            get { return this.lazyLoader.Load(this, ref this.passenger); }
            set { this.passenger = value; }
        }

        /// <summary>
        /// Gets or sets the third person.
        /// </summary>
        public Person ThirdPerson { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the ticket was registered against a residence query.
        /// </summary>
        public bool Ticketed { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        public string TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets when the ticket was issued.
        /// </summary>
        public DateTime TicketNumberReceived { get; set; }

        /// <summary>
        /// Gets or sets when the ticket was responded.
        /// </summary>
        public DateTime TicketNumberResponded { get; set; }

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
        /// Gets or sets the airline account code.
        /// </summary>
        public string AirlineAccountCode { get; set; }

        /// <summary>
        /// Gets or sets the service fee.
        /// </summary>
        public int? ServiceFee { get; set; }

        /// <summary>
        /// Gets or sets the large family type.
        /// </summary>
        public string LargeFamily { get; set; }

        /// <summary>
        /// Gets or sets the status code responded.
        /// </summary>
        public string StatusCode { get; set; }

        /// <summary>
        /// Gets or sets the status description responded.
        /// </summary>
        public string StatusDescription { get; set; }

        /// <summary>
        /// Gets or sets the taxes.
        /// </summary>
        public string Taxes { get; set; }

        /// <summary>
        /// Gets or sets the form of payment.
        /// </summary>
        public string FormOfPayment { get; set; }

        /// <summary>
        /// Gets or sets the base fare amount.
        /// </summary>
        public double BaseAmount { get; set; }

        /// <summary>
        /// Gets or sets the municipal code.
        /// </summary>
        public string MunicipalCode { get; set; }

        /// <summary>
        /// Gets or sets the PNR name.
        /// </summary>
        public string PnrName { get; set; }

        /// <summary>
        /// Gets or sets the base fare rate.
        /// </summary>
        public string BaseRate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the ticket was sent.
        /// </summary>
        public bool Sent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the ticket was refunded.
        /// </summary>
        public bool Refunded { get; set; }

        /// <summary>
        /// Gets or sets the refund amount.
        /// </summary>
        public string RefundAmount { get; set; }
    }
}

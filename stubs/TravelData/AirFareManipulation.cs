// Stand-in for the fare manipulation types of the Galileo travel data library (Fenvato.TravelData), which can't be had.
// Only the members that the service calls: the request that would file a fare again, held in memory.
namespace Fenvato.TravelData
{
    using System.Collections.Generic;

    /// <summary>
    /// A request to file a fare again with other data.
    /// </summary>
    public class AirFareManipulation
    {
        /// <summary>
        /// The passengers of the fare.
        /// </summary>
        private readonly List<Passenger> passengers = new List<Passenger>();

        /// <summary>
        /// The segments of the fare.
        /// </summary>
        private readonly List<AirFiledFareSegment> segments = new List<AirFiledFareSegment>();

        /// <summary>
        /// The fares.
        /// </summary>
        private readonly List<Airfare> fares = new List<Airfare>();

        /// <summary>
        /// The information messages of the fare.
        /// </summary>
        private readonly List<InformationMessage> informationMessages = new List<InformationMessage>();

        /// <summary>
        /// Gets or sets the commission amount.
        /// </summary>
        public double CommissionAmount { get; set; }

        /// <summary>
        /// Gets or sets the first endorsement.
        /// </summary>
        public string Endorsement1 { get; set; }

        /// <summary>
        /// Gets or sets the second endorsement.
        /// </summary>
        public string Endorsement2 { get; set; }

        /// <summary>
        /// Gets or sets the third endorsement.
        /// </summary>
        public string Endorsement3 { get; set; }

        /// <summary>
        /// Gets or sets the filed fare number.
        /// </summary>
        public int FareNumber { get; set; }

        /// <summary>
        /// Gets or sets the plating carrier.
        /// </summary>
        public string PlantingCarrier { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        public string TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the tour code.
        /// </summary>
        public string TourCode { get; set; }

        /// <summary>
        /// Gets or sets the unique key.
        /// </summary>
        public string UniqueKey { get; set; }

        /// <summary>
        /// Gets or sets the fare construction text.
        /// </summary>
        public string FareConstructText { get; set; }

        /// <summary>
        /// Adds a passenger.
        /// </summary>
        /// <param name="passenger">The passenger.</param>
        public void AddPassenger(Passenger passenger)
        {
            this.passengers.Add(passenger);
        }

        /// <summary>
        /// Adds a segment.
        /// </summary>
        /// <param name="segment">The segment.</param>
        public void AddSegmentRelatedInfo(AirFiledFareSegment segment)
        {
            this.segments.Add(segment);
        }

        /// <summary>
        /// Adds a fare.
        /// </summary>
        /// <param name="fare">The fare.</param>
        public void AddFare(Airfare fare)
        {
            this.fares.Add(fare);
        }

        /// <summary>
        /// Adds an information message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void AddInformationMessage(InformationMessage message)
        {
            this.informationMessages.Add(message);
        }
    }

    /// <summary>
    /// An information message of a filed fare.
    /// </summary>
    public class InformationMessage
    {
        /// <summary>
        /// Gets or sets the unique key.
        /// </summary>
        public int UniqueKey { get; set; }

        /// <summary>
        /// Gets or sets the message number.
        /// </summary>
        public int MessageNumber { get; set; }

        /// <summary>
        /// Gets or sets the application number.
        /// </summary>
        public int AppicationNumber { get; set; }

        /// <summary>
        /// Gets or sets the message type.
        /// </summary>
        public int MessageType { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        public int Language { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text { get; set; }
    }
}

// Stand-in for the booking file types of the Galileo travel data library (Fenvato.TravelData), which can't be had.
// Only the members that the service and the stand-in host read; a booking file is stored as this class in XML.
namespace Fenvato.TravelData
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// A booking file (PNR) of the reservation system.
    /// </summary>
    public class BookingFile
    {
        /// <summary>
        /// Gets or sets the passengers.
        /// </summary>
        public List<Passenger> Passengers { get; set; }

        /// <summary>
        /// Gets or sets the air segments.
        /// </summary>
        public List<AirSegment> AirSegments { get; set; }

        /// <summary>
        /// Gets or sets the filed fares.
        /// </summary>
        public List<AirFiledFare> FiledFares { get; set; }

        /// <summary>
        /// Gets or sets the notepad remarks.
        /// </summary>
        [XmlArrayItem("Remark")]
        public List<string> NotepadRemarks { get; set; }
    }

    /// <summary>
    /// A passenger of a booking file.
    /// </summary>
    public class Passenger
    {
        /// <summary>
        /// Gets or sets the passenger number.
        /// </summary>
        public int PassengerNumber { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the name remark.
        /// </summary>
        public string NameRemark { get; set; }
    }

    /// <summary>
    /// An air segment of a booking file.
    /// </summary>
    public class AirSegment
    {
        /// <summary>
        /// Gets or sets the segment number.
        /// </summary>
        public int SegmentNumber { get; set; }

        /// <summary>
        /// Gets or sets the booking class.
        /// </summary>
        public string BookingClass { get; set; }

        /// <summary>
        /// Gets or sets the flight number.
        /// </summary>
        public string FlightNumber { get; set; }
    }

    /// <summary>
    /// A filed fare of a booking file.
    /// </summary>
    public class AirFiledFare
    {
        /// <summary>
        /// Gets or sets the filed fare number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the commission amount.
        /// </summary>
        public decimal? CommissionAmount { get; set; }

        /// <summary>
        /// Gets or sets the first endorsement line.
        /// </summary>
        public string EndorsementLine1 { get; set; }

        /// <summary>
        /// Gets or sets the second endorsement line.
        /// </summary>
        public string EndorsementLine2 { get; set; }

        /// <summary>
        /// Gets or sets the third endorsement line.
        /// </summary>
        public string EndorsementLine3 { get; set; }

        /// <summary>
        /// Gets or sets the plating carrier.
        /// </summary>
        public string PlatingCarrier { get; set; }

        /// <summary>
        /// Gets or sets the tour code.
        /// </summary>
        public string TourCode { get; set; }

        /// <summary>
        /// Gets or sets the fare construction, as the host shows it under FC.
        /// </summary>
        public string FareConstruction { get; set; }

        /// <summary>
        /// Gets or sets the segments of the fare.
        /// </summary>
        public List<AirFiledFareSegment> Segments { get; set; }

        /// <summary>
        /// Gets or sets the fares.
        /// </summary>
        public List<Airfare> Fares { get; set; }
    }

    /// <summary>
    /// A segment of a filed fare.
    /// </summary>
    public class AirFiledFareSegment
    {
        /// <summary>
        /// Gets or sets the segment number.
        /// </summary>
        public int SegmentNumber { get; set; }

        /// <summary>
        /// Gets or sets the relative segment number.
        /// </summary>
        public int RelativeSegmentNumber { get; set; }

        /// <summary>
        /// Gets or sets the fare basis.
        /// </summary>
        public string FareBasis { get; set; }
    }

    /// <summary>
    /// A fare of a filed fare.
    /// </summary>
    public class Airfare
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Airfare"/> class.
        /// </summary>
        public Airfare()
        {
            this.Taxes = new List<AirTax>();
        }

        /// <summary>
        /// Gets or sets the base amount.
        /// </summary>
        public decimal BaseAmount { get; set; }

        /// <summary>
        /// Gets or sets the base amount currency.
        /// </summary>
        public string BaseAmountCurrency { get; set; }

        /// <summary>
        /// Gets or sets the base amount decimal places.
        /// </summary>
        public int BaseAmountDecimalPlaces { get; set; }

        /// <summary>
        /// Gets or sets the total amount.
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// Gets or sets the total amount currency.
        /// </summary>
        public string TotalAmountCurrency { get; set; }

        /// <summary>
        /// Gets or sets the total amount decimal places.
        /// </summary>
        public int TotalAmountDecimalPlaces { get; set; }

        /// <summary>
        /// Gets or sets the taxes.
        /// </summary>
        public List<AirTax> Taxes { get; set; }

        /// <summary>
        /// Adds a tax to the fare.
        /// </summary>
        /// <param name="tax">The tax.</param>
        public void AddTax(AirTax tax)
        {
            this.Taxes.Add(tax);
        }
    }

    /// <summary>
    /// A tax of a fare.
    /// </summary>
    public class AirTax
    {
        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the tax code.
        /// </summary>
        public string Code { get; set; }
    }
}

// Stand-in for the Galileo reservation system (Fenvato.TravelData.Factory), which is not rebuilt here.
// It reads booking files from a folder (the GwsAuthServer setting; a relative folder is taken from the program's folder),
// answers the terminal commands that the fare construction job sends, and writes a changed booking file back on ER.
namespace Fenvato.TravelData.Factory
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;

    /// <summary>
    /// A session with the reservation system on one booking file.
    /// </summary>
    public class GalileoWebServicesFactory
    {
        /// <summary>
        /// Reads and writes booking files.
        /// </summary>
        private static readonly XmlSerializer BookingFileSerializer = new XmlSerializer(typeof(BookingFile));

        /// <summary>
        /// The filed fare display command: <c>*FB{fare}P{pax}</c>.
        /// </summary>
        private static readonly Regex FareDisplayPattern = new Regex(@"^\*FB(?<fare>\d+)P(?<pax>\d+)$");

        /// <summary>
        /// The folder of the booking files.
        /// </summary>
        private readonly string bookingFileFolder;

        /// <summary>
        /// The booking file of the session.
        /// </summary>
        private BookingFile bookingFile;

        /// <summary>
        /// The record locator of the booking file of the session.
        /// </summary>
        private string recordLocator;

        /// <summary>
        /// The filed fare last displayed.
        /// </summary>
        private AirFiledFare displayedFare;

        /// <summary>
        /// Whether a change was accepted since the booking file was read or written.
        /// </summary>
        private bool changed;

        /// <summary>
        /// Whether a change was written back.
        /// </summary>
        private bool written;

        /// <summary>
        /// Initializes a new instance of the <see cref="GalileoWebServicesFactory"/> class.
        /// </summary>
        /// <param name="bookingFileFolder">The folder of the booking files.</param>
        public GalileoWebServicesFactory(string bookingFileFolder)
        {
            this.bookingFileFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, bookingFileFolder);
        }

        /// <summary>
        /// Reads a booking file and makes it the booking file of the session.
        /// </summary>
        /// <param name="recordLocator">The record locator.</param>
        /// <returns>The booking file, or null when there is none.</returns>
        public BookingFile RetrieveBookingFile(string recordLocator)
        {
            var path = Path.Combine(this.bookingFileFolder, recordLocator + ".xml");
            if (string.IsNullOrEmpty(recordLocator) || !File.Exists(path))
            {
                return null;
            }

            using (var stream = File.OpenRead(path))
            {
                this.bookingFile = (BookingFile)BookingFileSerializer.Deserialize(stream);
            }

            this.recordLocator = recordLocator;
            return this.bookingFile;
        }

        /// <summary>
        /// Sends a terminal command on the booking file of the session.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>The lines of the answer.</returns>
        public ReadOnlyCollection<string> SendTerminalCommand(string command)
        {
            var lines = new List<string>();
            var fareDisplay = FareDisplayPattern.Match(command);

            if (this.bookingFile == null)
            {
                lines.Add("NO BOOKING FILE");
            }
            else if (fareDisplay.Success)
            {
                var passenger = this.bookingFile.Passengers.FirstOrDefault(x => x.PassengerNumber.ToString() == fareDisplay.Groups["pax"].Value);
                this.displayedFare = this.bookingFile.FiledFares.FirstOrDefault(x => x.Number.ToString() == fareDisplay.Groups["fare"].Value);

                if (passenger == null || this.displayedFare == null)
                {
                    this.displayedFare = null;
                    lines.Add(passenger == null ? "INVALID PASSENGER NUMBER" : "NO FILED FARE " + fareDisplay.Groups["fare"].Value);
                }
                else
                {
                    lines.Add(string.Format("FQ{0} - P{1} {2}/{3}", this.displayedFare.Number, passenger.PassengerNumber, passenger.LastName, passenger.FirstName));
                    lines.Add("FC");
                    lines.Add(this.displayedFare.FareConstruction);
                }
            }
            else if (command.StartsWith("FBUFC/") || command == "FBUTTL/")
            {
                if (this.displayedFare == null)
                {
                    lines.Add("NO FILED FARE DISPLAYED");
                }
                else
                {
                    if (command.StartsWith("FBUFC/"))
                    {
                        this.displayedFare.FareConstruction = command.Substring("FBUFC/".Length);
                        this.changed = true;
                    }

                    lines.Add("DATA ACCEPTED *");
                }
            }
            else if (command == "ER")
            {
                if (this.changed)
                {
                    using (var stream = File.Create(Path.Combine(this.bookingFileFolder, this.recordLocator + ".xml")))
                    {
                        BookingFileSerializer.Serialize(stream, this.bookingFile);
                    }

                    this.changed = false;
                    this.written = true;
                }

                lines.Add(this.recordLocator);
            }
            else if (command == "FBF" || command == "R.SARA" || command == "IR")
            {
                lines.Add("*");
            }
            else
            {
                lines.Add("INVALID FORMAT");
            }

            return lines.AsReadOnly();
        }

        /// <summary>
        /// Ends the session on the booking file.
        /// </summary>
        /// <param name="receivedFrom">Who made the changes.</param>
        /// <param name="endSession">Whether the booking file is let go.</param>
        /// <returns>The end of the session, with an error message when no change was written.</returns>
        public EndBookingFileResponse EndBookingFile(string receivedFrom, bool endSession)
        {
            var response = new EndBookingFileResponse();
            if (!this.written)
            {
                response.ErrorMessages.Add("NO CHANGES WRITTEN TO BOOKING FILE " + this.recordLocator);
            }

            if (endSession)
            {
                this.bookingFile = null;
                this.displayedFare = null;
                this.changed = this.written = false;
            }

            return response;
        }
    }
}

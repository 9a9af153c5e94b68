/*
 * Tests rewriting a filed fare's construction: each test writes its own booking file as XML, calls
 * the service, then reads the file back to see what was saved.
 */
namespace Fenvato.SpanishResidenceValidation.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;

    using Fenvato.SpanishResidenceValidation.Models;
    using Fenvato.TravelData;

    using Xunit;

    /// <summary>
    /// Rewriting a booking file's fare construction in the reservation system (its stand-in reads the TestBookingFiles folder).
    /// </summary>
    public class FareConstructionTests : ServiceTest
    {
        /// <summary>
        /// The fare every booking file starts with; after a rewrite the tests expect "YRESIB" and
        /// "ROE1.00" to be gone and the resident part to follow END.
        /// </summary>
        private const string FareConstruction = "LPA IB MAD 100.00YRESIB NUC100.00END ROE1.00";

        private static readonly XmlSerializer BookingFileSerializer = new XmlSerializer(typeof(BookingFile));

        private static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestBookingFiles");

        [Fact]
        public void FareConstructionIsRewrittenWithTheResidentData()
        {
            // The SARA remark gives the names that go into the text, not the passenger's own
            // LastName "GARCIA LOPEZ".
            var query = AddQuery();
            var bookingFile = WriteBookingFile("RES P1/DNI/12345678Z/35016/15", "SARA P1/GARCIA/LOPEZ/MARIA");

            var response = Modify(bookingFile, 1, 1, query.HashCode);

            Assert.Equal("309", response.StatusCode);
            // Municipal code 35016 has province 35, which the residence helper maps to Canarias;
            // LPA is a Canarias airport and MAD is not, so the code is RC. The trailing 15 becomes
            // SF15.
            Assert.Equal("LPA IB MAD 100.00 NUC100.00END *RCDNI/12345678Z/35016/SF15/VERIFICADO/001/" + query.HashCode + "/GARCIA/LOPEZ/MARIA", ReadFareConstruction(bookingFile));
        }

        /// <summary>
        /// Status 000 gives NO VERIFICADO and 001 gives VERIFICADO. A remark for P2 leaves
        /// passenger 1's fare without an added part, and a FAM remark adds only its own part.
        /// </summary>
        [Theory]
        [InlineData("RES P1/NIE/X1234567L/38038", "000", 32, "*RCNIE/X1234567L/38038/NO VERIFICADO/000/{0}/GARCIA/LOPEZ/MARIA")]
        [InlineData("RES P1/DNI/12345678Z/35016/15", "001", 40, "*RCDNI/12345678Z/35016/SF15/VERIFICADO/001/{0}/GARCIA/LOPEZ/MARIA")]
        [InlineData("RES P2/DNI/12345678Z/35016/15", "001", 32, "")]
        [InlineData("FAM P1/G/DNI/12345678Z/35/CERT99", "001", 32, " *GDNI/12345678Z/35/CERT99")]
        public void CommandIsBuiltFromThePassengersRemarks(string remark, string statusCode, int hashLength, string expected)
        {
            var query = AddQuery(NewNumber(hashLength), statusCode);
            var bookingFile = WriteBookingFile(remark, "SARA P1/GARCIA/LOPEZ/MARIA", "SARA P2/PEREZ//JUAN");

            Assert.Equal("309", Modify(bookingFile, 1, 1, query.HashCode).StatusCode);

            // For a 40-character hash code only its last 32 characters are expected
            // (Substring(8)). TrimEnd drops the space after END when nothing is added.
            var expectedText = ("LPA IB MAD 100.00 NUC100.00END " + string.Format(expected, query.HashCode.Substring(hashLength - 32))).TrimEnd();
            Assert.Equal(expectedText, ReadFareConstruction(bookingFile));
        }

        [Fact]
        public void ResidentPartNeedsTheSaraRemarkAndTheQuery()
        {
            var bookingFile = WriteBookingFile("RES P1/DNI/12345678Z/35016/15");

            // With no SARA remark the fare is still rewritten, but without the resident part.
            Modify(bookingFile, 1, 1, AddQuery().HashCode);
            Assert.Equal("LPA IB MAD 100.00 NUC100.00END", ReadFareConstruction(bookingFile));

            bookingFile = WriteBookingFile("RES P1/DNI/12345678Z/35016/15", "SARA P1/GARCIA/LOPEZ/MARIA");
            // A hash code that matches no query also leaves out the resident part.
            Modify(bookingFile, 1, 1, "NOQUERY");
            Assert.Equal("LPA IB MAD 100.00 NUC100.00END", ReadFareConstruction(bookingFile));
        }

        [Theory]
        [InlineData(3, 1, "PASSENGER NOT FOUND IN BOOKING FILE")]
        [InlineData(1, 9, "FILED FARE NOT FOUND IN BOOKING FILE")]
        public void PassengerOrFareTheBookingFileLacksEndsInTheGenericError(int passengerNumber, int filedFareNumber, string statusDescription)
        {
            var bookingFile = WriteBookingFile("RES P1/DNI/12345678Z/35016/15", "SARA P1/GARCIA/LOPEZ/MARIA");

            // Passenger 3 and filed fare 9 do not exist in the written file, so the session gets
            // no filed fare to change.
            var response = Modify(bookingFile, passengerNumber, filedFareNumber, AddQuery().HashCode);

            Assert.Equal("404", response.StatusCode);
            Assert.StartsWith(statusDescription, response.StatusDescription);
            // Nothing was written back, so the end of the session adds "NO CHANGES WRITTEN", and
            // the saved fare stays as first written.
            Assert.Contains("NO CHANGES WRITTEN", response.StatusDescription);
            Assert.Equal(FareConstruction, ReadFareConstruction(bookingFile));
        }

        [Fact]
        public void UnknownBookingFileIsRefused()
        {
            // No NOFILE.xml exists, so the booking file is not found and 401 is expected.
            Assert.Equal("401", Modify("NOFILE", 1, 1, AddQuery().HashCode).StatusCode);
        }

        private static ModifyFareConstructionResponse Modify(string bookingFile, int passengerNumber, int filedFareNumber, string hashCode)
        {
            return Service.ModifyFareConstruction(new ModifyFareConstructionRequest { AuthorizationToken = Token, BookingFile = bookingFile, PassengerNumber = passengerNumber, FiledFareNumber = filedFareNumber, HashCode = hashCode });
        }

        /// <summary>
        /// Writes a two-passenger booking file whose only filed fare is number 1, holding the given
        /// notepad remarks, and returns its record locator, which is also its file name.
        /// </summary>
        private static string WriteBookingFile(params string[] remarks)
        {
            var recordLocator = "BF" + NewNumber(4);
            var bookingFile = new BookingFile
            {
                Passengers = new List<Passenger> { new Passenger { PassengerNumber = 1, FirstName = "MARIA", LastName = "GARCIA LOPEZ" }, new Passenger { PassengerNumber = 2, FirstName = "JUAN", LastName = "PEREZ" } },
                AirSegments = new List<AirSegment>(),
                FiledFares = new List<AirFiledFare> { new AirFiledFare { Number = 1, FareConstruction = FareConstruction, Segments = new List<AirFiledFareSegment>(), Fares = new List<Airfare>() } },
                NotepadRemarks = remarks.ToList()
            };

            // Creates the folder if needed; it does nothing when the folder is already there.
            Directory.CreateDirectory(Folder);
            using (var stream = File.Create(Path.Combine(Folder, recordLocator + ".xml")))
            {
                BookingFileSerializer.Serialize(stream, bookingFile);
            }

            return recordLocator;
        }

        private static string ReadFareConstruction(string recordLocator)
        {
            using (var stream = File.OpenRead(Path.Combine(Folder, recordLocator + ".xml")))
            {
                // Single holds because WriteBookingFile stores exactly one filed fare.
                return ((BookingFile)BookingFileSerializer.Deserialize(stream)).FiledFares.Single().FareConstruction;
            }
        }
    }
}

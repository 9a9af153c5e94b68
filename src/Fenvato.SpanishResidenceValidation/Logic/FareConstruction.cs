/*
 * Rewrites the fare construction of one filed fare for one passenger in a booking file by
 * appending resident and large-family sections, sends the result as a terminal command, and then
 * ends the booking file. DoFareModification is the entry point. It retrieves the booking file
 * through the factory, gets the command text from BuildNameModificationCommand, submits it with
 * follow-up commands, and rebuilds and resends it while the host reports simultaneous changes.
 * Both builders page through the fare mask with RetrieveFullMask and strip fare basis codes with
 * RetrieveFareConstructionModified. They also look up a stored residence query by the request hash
 * and read notepad remarks for the passenger. CreateAirFareManipulation copies the filed fare into
 * an AirFareManipulation object that carries the text built by BuildNameModificationText.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.SpanishResidenceValidation.DataModel;
using Fenvato.SpanishResidenceValidation.Helpers;
using Fenvato.SpanishResidenceValidation.Models;
using Fenvato.SpanishResidenceValidation.SaraRemarks.Models;
using Fenvato.TravelData;
using System;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.SpanishResidence;
using Fenvato.TravelData.SpanishResidence.Helpers;
using Fenvato.SpanishResidenceValidation.Properties;

namespace Fenvato.SpanishResidenceValidation.Logic
{
    /// <summary>
    /// DoFareModification overwrites ClientId and Pcc on every call, and the instance methods read
    /// them for tracing, so concurrent calls on one instance share the same tracing context.
    /// </summary>
    public class FareConstruction
    {

        /// <summary>
        /// Passed with Pcc to the TraceHelper calls of the instance methods; both stay null until
        /// DoFareModification sets them, so other entry points trace with whatever values were last
        /// stored.
        /// </summary>
        public string ClientId;
        public string Pcc;

        /// <summary>
        /// Format of the command that opens the fare mask: {0} is the filed fare number and {1} the
        /// passenger number, so fare 2 for passenger 1 gives "*FB2P1".
        /// </summary>
        private const string FareBuildStartCommandPattern = "*FB{0}P{1}";

        /// <summary>
        /// Fills StatusCode with the booking-file error, the passenger or fare error, the generic
        /// error, or OK. StatusDescription is often built by appending host lines, so on some paths
        /// it can hold several messages.
        /// </summary>
        internal ModifyFareConstructionResponse DoFareModification(ModifyFareConstructionRequest petitionRequest, GalileoWebServicesFactory gwf, string clientId, string pcc)
        {
            ClientId = clientId;
            Pcc = pcc;

            TraceHelper.InformationMessage(ClientId, Pcc, "-----DO FARE MODIFICATION----");

            ModifyFareConstructionResponse modifyFareConstructionResponse  = new ModifyFareConstructionResponse();

            BookingFile currentBookingFile = gwf.RetrieveBookingFile(petitionRequest.BookingFile);
            // When the booking file cannot be retrieved, the method returns with the booking-file
            // error and does not call EndBookingFile.
            if (currentBookingFile == null)
            {
                modifyFareConstructionResponse.StatusCode = Resources.MODIFYFARE_ERROR_BOOKINGFILE_CODE;
                modifyFareConstructionResponse.StatusDescription = Resources.MODIFYFARE_ERROR_BOOKINGFILE_DESCRIPTION;
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- booking file is NULL");
            }
            else
            {
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- Booking file NOT NULL: ");
                bool retry;

                // Each pass rebuilds the command from the same currentBookingFile object, so a
                // retry rereads the fare mask from the host but reuses the passenger and fare
                // lists already loaded.
                do
                {
                    retry = false;

                    var fareModificationCommand = BuildNameModificationCommand(gwf, currentBookingFile, petitionRequest);
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- fareModificationCommand: " + fareModificationCommand);

                    // BuildNameModificationCommand returns null only when the passenger or the
                    // filed fare is absent from the booking file; the else branch below tells
                    // which one.
                    if (fareModificationCommand != null)
                    {
                        var responseCommand = gwf.SendTerminalCommand(fareModificationCommand);

                        // The host counts as having accepted the command only if some line, after
                        // trimming, equals "DATA ACCEPTED *" exactly. Any other response sets the
                        // generic error and appends every response line to the description.
                        if (responseCommand.Any(l => l.Trim().Equals("DATA ACCEPTED *")))
                        {
                            TraceHelper.VerboseMessage(ClientId, Pcc, "--- fareModificationCommand ACCEPTED");

                            var responseCommandTTL = gwf.SendTerminalCommand("FBUTTL/");
                            TraceHelper.VerboseMessage(ClientId, Pcc, "--- FBUTTL/");

                            // If FBUTTL/ is not accepted, its lines are appended and the generic
                            // code is set. FBF, R.SARA and ER below are still sent either way.
                            if (!responseCommandTTL.Any(l => l.Trim().Equals("DATA ACCEPTED *")))
                            {
                                TraceHelper.VerboseMessage(ClientId, Pcc, "ERROR UPDATING FARE CONSTRUCTION");
                                modifyFareConstructionResponse.StatusCode = Resources.MODIFYFARE_ERROR_GENERIC_CODE;
                                modifyFareConstructionResponse.StatusDescription += string.Join(Environment.NewLine, responseCommandTTL) + Environment.NewLine;
                            }
                            gwf.SendTerminalCommand("FBF");
                            gwf.SendTerminalCommand("R.SARA");
                            var responseCommandMID = gwf.SendTerminalCommand("ER");

                            if (responseCommandMID.Count > 0)
                            {
                                // Compared without trimming, so the ER response must contain this
                                // exact line. When it does, IR is sent and retry makes the loop
                                // build and send the whole command again; an empty ER response
                                // skips the check.
                                if (responseCommandMID.Any(x => x.Equals("SIMULTANEOUS CHANGES TO BOOKING FILE - IGNORE TRANSACTION")))
                                {
                                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- SIMULTANEOUS CHANGES TO BOOKING FILE ---");
                                    gwf.SendTerminalCommand("IR");
                                    retry = true;
                                }
                            }
                        }
                        else
                        {
                            modifyFareConstructionResponse.StatusCode = Resources.MODIFYFARE_ERROR_GENERIC_CODE;
                            foreach(string res in responseCommand)
                            {
                                modifyFareConstructionResponse.StatusDescription += res + Environment.NewLine;
                            }
                        }
                    }
                    else
                    {
                        //checks again before creating to avoid indexing errors 
                        var currentPax = currentBookingFile.Passengers.FirstOrDefault(x => x.PassengerNumber == petitionRequest.PassengerNumber);
                        var currentFareFiled = currentBookingFile.FiledFares.FirstOrDefault(x => x.Number == petitionRequest.FiledFareNumber);

                        // When both are missing, the passenger error wins, so the fare error is
                        // reported only for a passenger the booking file contains.
                        if (currentPax == null)
                        {
                            modifyFareConstructionResponse.StatusCode = Resources.MODIFYFARE_ERROR_PASSENGER_CODE;
                            modifyFareConstructionResponse.StatusDescription = Resources.MODIFYFARE_ERROR_PASSENGER_DESCRIPTION;
                        }
                        else if (currentFareFiled == null)
                        {
                            modifyFareConstructionResponse.StatusCode = Resources.MODIFYFARE_ERROR_FARE_CODE;
                            modifyFareConstructionResponse.StatusDescription = Resources.MODIFYFARE_ERROR_FARE_DESCRIPTION;
                        }
                    }
                }
                while (retry);
                
                // Runs after the loop on every path that passed the null check. Its error
                // messages, concatenated without separators, set the generic error over any
                // earlier code. OK is written only when no earlier step set a code, so a failed
                // FBUTTL/ with a clean end still reports the generic error.
                var eot = gwf.EndBookingFile("ModifyFareConstructionService", true);
                if (eot.ErrorMessages.Any())
                {
                    modifyFareConstructionResponse.StatusCode = Resources.MODIFYFARE_ERROR_GENERIC_CODE;
                    foreach(string error in eot.ErrorMessages)
                    {
                        modifyFareConstructionResponse.StatusDescription += error;
                    }
                }
                else if (string.IsNullOrEmpty(modifyFareConstructionResponse.StatusCode))
                {
                    modifyFareConstructionResponse.StatusCode = Resources.MODIFYFARE_OK_CODE;
                    modifyFareConstructionResponse.StatusDescription = Resources.MODIFYFARE_OK_DESCRIPTION;
                }
            }
            return modifyFareConstructionResponse;
        }


        /// <summary>
        /// Returns null when the booking file lacks the passenger or the filed fare selected by the
        /// request. Otherwise it builds an AirFareManipulation from them. The call to
        /// BuildNameModificationText near the end still sends terminal commands to page the fare
        /// mask.
        /// </summary>
        public AirFareManipulation CreateAirFareManipulation(GalileoWebServicesFactory gwf, BookingFile bookingFile, ModifyFareConstructionRequest petitionRequest)
        {
            TraceHelper.VerboseMessage(ClientId, Pcc, "--- retrieve passanger & Air Filed Fare ---");
            var passenger = bookingFile.Passengers.FirstOrDefault(x => x.PassengerNumber == petitionRequest.PassengerNumber);

            var airFiledFareQuote = bookingFile.FiledFares.FirstOrDefault(x => x.Number == petitionRequest.FiledFareNumber);

            if (passenger != null && airFiledFareQuote != null)
            {
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- passanger & Air Filed Fare NOT NULL ---");

                var airFareManipulation = new AirFareManipulation();

                // basic info
                if (airFiledFareQuote.CommissionAmount.HasValue)
                {
                    // The nullable commission is cast to double only when present. Without it the
                    // property keeps its default value and only a trace records the gap; the
                    // plating carrier below is handled the same way.
                    airFareManipulation.CommissionAmount = (double)airFiledFareQuote.CommissionAmount.Value;
                }
                else
                {
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- CommissionAmount is NULL :'( ---");
                }
                airFareManipulation.Endorsement1 = airFiledFareQuote.EndorsementLine1;
                airFareManipulation.Endorsement2 = airFiledFareQuote.EndorsementLine2;
                airFareManipulation.Endorsement3 = airFiledFareQuote.EndorsementLine3;
                airFareManipulation.FareNumber = airFiledFareQuote.Number;
                
                if (airFiledFareQuote.PlatingCarrier != null)
                {
                    airFareManipulation.PlantingCarrier = airFiledFareQuote.PlatingCarrier.ToString();
                }
                else
                {
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- PlantingCarrier is NULL :'( ---");
                }

                airFareManipulation.TourCode = airFiledFareQuote.TourCode;
                airFareManipulation.UniqueKey = "0001";

                // Passanger
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- AddPassanger!!! ---");
                airFareManipulation.AddPassenger(passenger);

                TraceHelper.VerboseMessage(ClientId, Pcc, "--- Basic Info has been filled ---");
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- airFareManipulation.CommissionAmount :" + airFareManipulation.CommissionAmount);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- airFareManipulation.Endorsement1     :" + airFareManipulation.Endorsement1);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- airFareManipulation.Endorsement2     :" + airFareManipulation.Endorsement2);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- airFareManipulation.Endorsement3     :" + airFareManipulation.Endorsement3);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- airFareManipulation.FareNumber =     :" + airFareManipulation.FareNumber);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- airFareManipulation.PlantingCarrier =:" + airFareManipulation.PlantingCarrier);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- airFareManipulation.TicketNumber =   :" + airFareManipulation.TicketNumber);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- airFareManipulation.TourCode =       :" + airFareManipulation.TourCode);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- airFareManipulation.UniqueKey =      :" + airFareManipulation.UniqueKey);

                TraceHelper.VerboseMessage(ClientId, Pcc, "--- Passanger Info --");
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- passanger.PassengerNumber :" + passenger.PassengerNumber);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- passanger.FirstName       :" + passenger.FirstName);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- passanger.LastName        :" + passenger.LastName);
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- passanger.NameRemark      :" + passenger.NameRemark);
                
                // Segments
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- Create Segments ---");
                // Each filed fare segment becomes one AirFiledFareSegment whose relative and
                // absolute numbers are both set to the segment number.
                foreach (var segment in airFiledFareQuote.Segments)
                {
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Segment ---");
                    var segmentReq = new AirFiledFareSegment
                            {
                                RelativeSegmentNumber = segment.SegmentNumber,
                                SegmentNumber = segment.SegmentNumber
                            };

                    //FAREBASIS = CLASS + SN + FLIGHTNUMBER
                    var temporalAirSegment = bookingFile.AirSegments.FirstOrDefault(x => x.SegmentNumber == segment.SegmentNumber);
                    // FareBasis is built from the booking file air segment with the same number:
                    // booking class, then "SN", then flight number. For example, class "Y" and
                    // flight "1234" give "YSN1234". With no matching air segment, FareBasis stays
                    // unset.
                    if (temporalAirSegment != null)
                    {
                        segmentReq.FareBasis = temporalAirSegment.BookingClass + "SN" + temporalAirSegment.FlightNumber;
                    }

                    airFareManipulation.AddSegmentRelatedInfo(segmentReq);
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Segment Created ---");
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- segmentReq.SegmentNumber         : " + segmentReq.SegmentNumber);
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- segmentReq.RelativeSegmentNumber : " + segmentReq.RelativeSegmentNumber);
                    
                }

                // Fares
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- Create Fares ---");
                // Each filed fare is copied amount for amount, including currencies and decimal
                // places, and each of its taxes is carried over as amount and code only.
                foreach (var fare in airFiledFareQuote.Fares)
                {
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Filed Fare ---");
                    var airFare = new Airfare
                            {
                                BaseAmount = fare.BaseAmount,
                                BaseAmountCurrency = fare.BaseAmountCurrency,
                                BaseAmountDecimalPlaces = fare.BaseAmountDecimalPlaces,
                                TotalAmountDecimalPlaces = fare.TotalAmountDecimalPlaces,
                                TotalAmountCurrency = fare.TotalAmountCurrency,
                                TotalAmount = fare.TotalAmount
                            };
                    
                    // Taxes
                    foreach (var itemTax in fare.Taxes)
                    {
                        airFare.AddTax(new AirTax
                        {
                            Amount = itemTax.Amount,
                            Code = itemTax.Code
                        });
                    }
                    airFareManipulation.AddFare(airFare);

                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Fare Created ---");
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Fare Created.BaseAmount               " + airFare.BaseAmount);
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Fare Created.BaseAmountCurrency       " + airFare.BaseAmountCurrency);
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Fare Created.BaseAmountDecimalPlaces  " + airFare.BaseAmountDecimalPlaces);
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Fare Created.TotalAmountDecimalPlaces " + airFare.TotalAmountDecimalPlaces);
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Fare Created.TotalAmountCurrency      " + airFare.TotalAmountCurrency);
                    TraceHelper.VerboseMessage(ClientId, Pcc, "--- Fare Created.TotalAmount              " + airFare.TotalAmount);
                }

                
                //build name modification text
                var fareConstructionText = BuildNameModificationText(gwf, bookingFile, petitionRequest);

                // This text holds the same construction and sections as the terminal command from
                // BuildNameModificationCommand, but without the "FBUFC/" prefix and with " END
                // ROE1.00" appended.
                airFareManipulation.FareConstructText = fareConstructionText;
                TraceHelper.VerboseMessage(ClientId, Pcc, "------------------------------- fareConstructionText: " + fareConstructionText);

                var aditionalRemarks = new List<string>();
                aditionalRemarks.ForEach(remarkText =>
                {
                    //new remark
                    var remark1 = new InformationMessage();
                    remark1.UniqueKey = 1;
                    remark1.MessageNumber = 1;
                    remark1.AppicationNumber = 0;
                    remark1.MessageType = 1;
                    remark1.Language = 0;
                    remark1.Text = remarkText;

                    airFareManipulation.AddInformationMessage(remark1);
                });

                // The vendor locator message is added only when the request names a booking file.
                // Its text is the resource prefix, a space, then that code.
                var vendorLocatorCode = petitionRequest.BookingFile;
                if (!string.IsNullOrEmpty(vendorLocatorCode))
                {
                    var remark2 = new InformationMessage();
                    remark2.UniqueKey = 1;
                    remark2.MessageNumber = 1;
                    remark2.AppicationNumber = 0;
                    remark2.MessageType = 1;
                    remark2.Language = 0;
                    remark2.Text = Resources.VENDOR_LOCATOR_TEXT + " " + vendorLocatorCode;

                    airFareManipulation.AddInformationMessage(remark2);
                }
                TraceHelper.VerboseMessage(ClientId, Pcc, "--- ALL CREATED!!!!--");
                return airFareManipulation;
            }

            return null;
        }


        /// <summary>
        /// Builds the name modification text.
        /// </summary>
        /// <param name="bookingFile">The booking file.</param>
        /// <returns>The fare construction text.</returns>
        public static string BuildNameModificationText(GalileoWebServicesFactory gwf, BookingFile bookingFile, ModifyFareConstructionRequest petitionRequest)
        {
            // Produces the masked construction followed by "END ", the resident section, a space,
            // the large-family section and " END ROE1.00". TrimEnd strips only trailing spaces,
            // and this string ends in "ROE1.00", so empty sections keep their spaces: construction
            // "X" with neither section gives "XEND   END ROE1.00". The DataModelContainer opened
            // here is disposed when the method returns.
            using (var storageContext = new DataModelContainer())
            {
                var paxNumber = petitionRequest.PassengerNumber;
                var fareNumber = petitionRequest.FiledFareNumber.ToString(CultureInfo.InvariantCulture);
                // The request hash is the key used to find the stored residence query row below;
                // if no row has this hash, the resident section stays empty.
                var hashCode = petitionRequest.HashCode;

                // the rest of the current fare construction
                // retrieve the required portion of the fare construction the FC section in RT response
                var fareBuildStartCommand = string.Format(FareBuildStartCommandPattern, fareNumber, paxNumber);

                //current fare construction
                var currentFareConstruction = RetrieveFareConstructionModified(RetrieveFullMask(fareBuildStartCommand, gwf)); 

                //UNIFLEX
                var uniflexData = storageContext.ResidenceQuerySet.FirstOrDefault(x => x.HashCode == hashCode);

                //SARA Remarks
                var actualPaxResidentRemark = ResidentNotepadRemark.GetResidentNotepadRemarks(bookingFile).FirstOrDefault(p => p.PaxNumber == paxNumber.ToString(CultureInfo.InvariantCulture));
                // Remarks are matched by comparing their PaxNumber text with the passenger number
                // formatted in the invariant culture, so passenger 3 matches "3". Only the first
                // matching remark of each kind is used.
                var actualPaxFamilyRemark = FamilyNotepadRemark.GetFamilyNotepadRemarks(bookingFile).FirstOrDefault(p => p.PaxNumber == paxNumber.ToString(CultureInfo.InvariantCulture));
                var actualPaxSaraRemark = SaraNotepadRemark.GetSaraNotepadRemarks(bookingFile).FirstOrDefault(p => p.PaxNumber == paxNumber.ToString(CultureInfo.InvariantCulture));

                //Resident construction
                var residentConstruction = string.Empty;
                // The resident section needs all three pieces: the resident remark, the stored
                // query row and the name remark. If any one is missing, it stays empty while the
                // large-family section can still be built.
                if (actualPaxResidentRemark != null && uniflexData != null && actualPaxSaraRemark != null)
                {
                    // The residency type comes from the remark's municipal code, and the resident
                    // code from that type together with the stored origin and destination.
                    var residencyType = SpanishResidenceHelper.Instance.GetResidencyTypeFromMunicipalCode(actualPaxResidentRemark.MunicipalCode);
                    var residentCode = SpanishResidenceHelper.Instance.GetResidentCodeByResidencyTypeAndOriginAndDestination(residencyType, uniflexData.Origin, uniflexData.Destination);
                    var documentType = actualPaxResidentRemark.DocumentType;
                    var idNumber = actualPaxResidentRemark.IdNumber;
                    var municipalCode = actualPaxResidentRemark.MunicipalCode;
                    var serviceFee = actualPaxResidentRemark.ServiceFee;
                    var verifiedCode = uniflexData.StatusCode;

                    var verificationStatus = "VERIFICADO";
                    // Only the stored status code "001" counts as verified. Any other value,
                    // including null, gives "NO VERIFICADO", and the raw code is still written
                    // after the status.
                    if (verifiedCode != "001")
                        verificationStatus = "NO VERIFICADO";

                    var hashResult = uniflexData.HashCode;
                    // A stored hash longer than 32 characters is cut to its last 32. A
                    // 40-character hash is taken from index 8 onwards; shorter hashes are used as
                    // they are.
                    if (hashResult.Length > 32)
                    {
                        // see CWEESPRES-20
                        hashResult = hashResult.Substring(hashResult.Length - 32);
                    }

                    // The section is "*", then resident code and document type joined without a
                    // slash, then id, municipal code, status, status code, hash, both last names
                    // and the name, separated by slashes. When a service fee exists, "SF" plus the
                    // fee is inserted after the municipal code.
                    var firstLastName = actualPaxSaraRemark.FirstLastname;
                    var secondLastName = actualPaxSaraRemark.SecondLastname;
                    var name = actualPaxSaraRemark.Name;

                    //Resident construction
                    residentConstruction = string.IsNullOrEmpty(serviceFee)
                                               ? string.Format("*{0}{1}/{2}/{3}/{4}/{5}/{6}/{7}/{8}/{9}", residentCode, documentType, idNumber, municipalCode, verificationStatus, verifiedCode, hashResult, firstLastName, secondLastName, name)
                                               : string.Format("*{0}{1}/{2}/{3}/SF{4}/{5}/{6}/{7}/{8}/{9}/{10}", residentCode, documentType, idNumber, municipalCode, serviceFee, verificationStatus, verifiedCode, hashResult, firstLastName, secondLastName, name);
                }

                //Large Family Construction
                var largeFamilyConstruction = string.Empty;
                // The large-family section depends only on the family remark: "*" plus category
                // and document type joined together, then id, state code and certificate number
                // separated by slashes.
                if (actualPaxFamilyRemark != null)
                {
                    largeFamilyConstruction = string.Format("*{0}{1}/{2}/{3}/{4}", actualPaxFamilyRemark.LargeFamilyCategory, actualPaxFamilyRemark.DocumentType, actualPaxFamilyRemark.IdNumber, actualPaxFamilyRemark.StateCode, actualPaxFamilyRemark.LargeFamilyCertificateNumber);
                }

                return string.Format("{0}END {1} {2} END ROE1.00", currentFareConstruction, residentConstruction, largeFamilyConstruction).TrimEnd(' ');
            }
        }

        /// <summary>
        /// Builds the name modification command.
        /// </summary>
        /// <param name="bookingFile">The booking file.</param>
        /// <returns>The command to modify a name, or null when the booking file lacks the passenger or the filed fare.</returns>
        public string BuildNameModificationCommand(GalileoWebServicesFactory gwf,BookingFile bookingFile, ModifyFareConstructionRequest petitionRequest)
        {
            // Both checks use the same matching as DoFareModification, so returning null here is
            // what sends the caller into its passenger or fare error branch.
            if (!bookingFile.Passengers.Any(x => x.PassengerNumber == petitionRequest.PassengerNumber) || !bookingFile.FiledFares.Any(x => x.Number == petitionRequest.FiledFareNumber))
            {
                return null;
            }

            TraceHelper.VerboseMessage(ClientId, Pcc, "Get Container");
            using (var storageContext = new DataModelContainer())
            {
                TraceHelper.VerboseMessage(ClientId, Pcc, "container has been created");

                var paxNumber = petitionRequest.PassengerNumber;
                var fareNumber = petitionRequest.FiledFareNumber.ToString(CultureInfo.InvariantCulture);
                var hashCode = petitionRequest.HashCode;
                // the rest of the current fare construction
                // retrieve the required portion of the fare construction the FC section in RT response
                var fareBuildStartCommand = string.Format(FareBuildStartCommandPattern, fareNumber, paxNumber);
                TraceHelper.VerboseMessage(ClientId, Pcc, "Get Fare Construction Modified");
                // The mask is requested again on every call, so each retry in DoFareModification
                // works from the host's current fare construction.
                var currentFareConstruction = RetrieveFareConstructionModified(RetrieveFullMask(fareBuildStartCommand, gwf));
                TraceHelper.VerboseMessage(ClientId, Pcc, "Get Sara Query");
                var uniflexData = storageContext.ResidenceQuerySet.FirstOrDefault(x => x.HashCode == hashCode); //UNIFLEX

                TraceHelper.VerboseMessage(ClientId, Pcc, "Retrieve Remarks");
                var actualPaxResidentRemark = ResidentNotepadRemark.GetResidentNotepadRemarks(bookingFile).FirstOrDefault(p => p.PaxNumber == paxNumber.ToString(CultureInfo.InvariantCulture)); //SARA Remarks
                var actualPaxFamilyRemark = FamilyNotepadRemark.GetFamilyNotepadRemarks(bookingFile).FirstOrDefault(p => p.PaxNumber == paxNumber.ToString(CultureInfo.InvariantCulture));
                var actualPaxSaraRemark = SaraNotepadRemark.GetSaraNotepadRemarks(bookingFile).FirstOrDefault(p => p.PaxNumber == paxNumber.ToString(CultureInfo.InvariantCulture));
                TraceHelper.VerboseMessage(ClientId, Pcc, "Resident Construction");
                var residentConstruction = string.Empty;
                // The resident and large-family sections follow the same rules and layouts as in
                // BuildNameModificationText: all three lookups are needed for the resident part,
                // "001" alone means verified, and the hash is cut to its last 32 characters.
                if (actualPaxResidentRemark != null && uniflexData != null && actualPaxSaraRemark != null)
                {
                    var residencyType = SpanishResidenceHelper.Instance.GetResidencyTypeFromMunicipalCode(actualPaxResidentRemark.MunicipalCode);
                    var residentCode = SpanishResidenceHelper.Instance.GetResidentCodeByResidencyTypeAndOriginAndDestination(residencyType, uniflexData.Origin, uniflexData.Destination);
                    var documentType = actualPaxResidentRemark.DocumentType;
                    var idNumber = actualPaxResidentRemark.IdNumber;
                    var municipalCode = actualPaxResidentRemark.MunicipalCode;
                    var serviceFee = actualPaxResidentRemark.ServiceFee;
                    var verifiedCode = uniflexData.StatusCode;

                    var verificationStatus = "VERIFICADO";
                    if (verifiedCode != "001")
                        verificationStatus = "NO VERIFICADO";

                    var hashResult = uniflexData.HashCode;
                    if (hashResult.Length > 32)
                    {
                        // see CWEESPRES-20
                        hashResult = hashResult.Substring(hashResult.Length - 32);
                    }

                    var firstLastName = actualPaxSaraRemark.FirstLastname;
                    var secondLastName = actualPaxSaraRemark.SecondLastname;
                    var name = actualPaxSaraRemark.Name;

                    //Resident construction
                    residentConstruction = string.IsNullOrEmpty(serviceFee)
                                               ? string.Format("*{0}{1}/{2}/{3}/{4}/{5}/{6}/{7}/{8}/{9}", residentCode, documentType, idNumber, municipalCode, verificationStatus, verifiedCode, hashResult, firstLastName, secondLastName, name)
                                               : string.Format("*{0}{1}/{2}/{3}/SF{4}/{5}/{6}/{7}/{8}/{9}/{10}", residentCode, documentType, idNumber, municipalCode, serviceFee, verificationStatus, verifiedCode, hashResult, firstLastName, secondLastName, name);
                    TraceHelper.VerboseMessage(ClientId, Pcc, "Resident Construction: " + residentConstruction);

                }

                TraceHelper.VerboseMessage(ClientId, Pcc, "Large Family Construction");
                var largeFamilyConstruction = string.Empty;
                if (actualPaxFamilyRemark != null)
                {
                    largeFamilyConstruction = string.Format("*{0}{1}/{2}/{3}/{4}", actualPaxFamilyRemark.LargeFamilyCategory, actualPaxFamilyRemark.DocumentType, actualPaxFamilyRemark.IdNumber, actualPaxFamilyRemark.StateCode, actualPaxFamilyRemark.LargeFamilyCertificateNumber);
                }

                TraceHelper.VerboseMessage(ClientId, Pcc, "Command Construction");
                // "FBUFC/" is placed before the construction, and TrimEnd drops the spaces left by
                // empty trailing sections. With construction "X", neither section gives
                // "FBUFC/XEND", only a resident section R gives "FBUFC/XEND R", and only a family
                // section F gives "FBUFC/XEND  F".
                return string.Format("FBUFC/{0}END {1} {2}", currentFareConstruction, residentConstruction, largeFamilyConstruction).TrimEnd(' ');
            }
        }

        #region auxiliars

        /// <summary>
        /// Retrieves the fare construction modified fare construction.
        /// </summary>
        /// <param name="hostLinesResponse">The host lines response.</param>
        /// <returns>The fare constructon.</returns>
        private static string RetrieveFareConstructionModified(ReadOnlyCollection<string> hostLinesResponse)
        {
            // Scans for the first line that equals "FC" after trimming and keeps the text of the
            // following line up to its first "END". Without an "FC" line the working text stays
            // empty, so the method returns an empty string.
            var firstPart = string.Empty;
            for (var i = 0; i < hostLinesResponse.Count; i++)
            {
                if (hostLinesResponse[i].Trim().Equals("FC"))
                {
                    firstPart = Regex.Split(hostLinesResponse[i + 1], "END").FirstOrDefault();
                    break;
                }
            }

            // see ESPRESFB-12
            var fareConstructionText = Regex.Replace(firstPart,
                @"((?<mark>\s(\/\-)?)?(?<origin>[a-zA-Z]{3}\s)?(?<carrier>[a-zA-Z]{2}\s)(?<destination>[a-zA-Z]{3}\s)(?<qSurcharge>[a-zA-Z][0-9]+(\.[0-9]{2,})?\s)?(?<fareAmount>[0-9]+(\.[0-9]{2,})?)(?<farebasis>[A-Z0-9/]+))(?<totalAmount>\s[a-zA-Z]{3}[0-9]+(\.[0-9]+)?END)?",
                "${mark}${origin}${carrier}${destination}${qSurcharge}${fareAmount}${totalAmount}"
                );

            // The replacement above rebuilds each fare component from its optional mark, origin,
            // carrier, destination, surcharge and amount, dropping only the fare basis run after
            // the amount. For example, "AAA BB CCC 45.00Y1" becomes "AAA BB CCC 45.00". Any
            // remaining "END" is then removed from the result.
            return fareConstructionText.Replace("END", string.Empty);
        }

        /// <summary>
        /// Retrieves the full mask.
        /// </summary>
        /// <param name="fareBuildStartCommand">The fare build start command.</param>
        /// <param name="factory">The factory.</param>
        /// <returns>The  mask reponse.</returns>
        private static ReadOnlyCollection<string> RetrieveFullMask(string fareBuildStartCommand, GalileoWebServicesFactory factory)
        {
            // Sends the start command and, while a response holds a line equal to ")>", sends "MD"
            // for the next page. The loop stops after the first response without that marker.
            var command = fareBuildStartCommand;
            var fareConstructionLines = new List<string>();
            var complete = false;

            while (!complete)
            {
                // The flag is reset before each page so that only a marker on the current page
                // causes another request.
                complete = true;
                foreach (var s in factory.SendTerminalCommand(command))
                {
                    if (s.Equals(")>"))
                    {
                        command = "MD";
                        complete = false;
                    }
                    else if (!fareConstructionLines.Contains(s))
                    {
                        fareConstructionLines.Add(s);
                    }
                }
            }

            return fareConstructionLines.AsReadOnly();
        }
        #endregion
    }
}

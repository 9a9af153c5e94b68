/*
 * Looks up a ticket by number and copies its residence query, passenger and fee data into a
 * response. The first ticket whose number matches is used. If none matches, a fresh response is
 * returned and TicketFound is not set. GetDocumentType maps the stored document name to a
 * two-letter code, and BuildHashcode brings the stored hashcode to exactly 32 characters.
 */
using System.Linq;
using Fenvato.SpanishResidenceValidation.DataModel;
using Fenvato.SpanishResidenceValidation.Helpers;
using Fenvato.SpanishResidenceValidation.Models;

namespace Fenvato.SpanishResidenceValidation.Logic
{
    public class SsrCkinInformation
    {
        internal SsrCkinInformationResponse RetrieveSsrCkinInformation(SsrCkinInformationRequest request)
        {
            var response = new SsrCkinInformationResponse();

            using (var dataModelContainer = new DataModelContainer())
            {
                var queryToProcess = dataModelContainer.TicketSet.FirstOrDefault(x => x.TicketNumber == request.TicketNumber);
                
                if (queryToProcess != null)
                {
                    response.TicketFound = true;
                    response.TicketNumber = request.TicketNumber;
                    // The passenger number is the last character of the record locator, so a
                    // locator ending in "3" gives "3".
                    response.PaxNumber = queryToProcess.ResidenceQuery.SaraRecordLocator.Substring(queryToProcess.ResidenceQuery.SaraRecordLocator.Length - 1);
                    response.Origin = queryToProcess.ResidenceQuery.Origin;
                    response.Destination = queryToProcess.ResidenceQuery.Destination;
                    response.DocumentType = GetDocumentType(queryToProcess.Passenger.DocumentType);
                    response.DocumentNumber = queryToProcess.Passenger.DocumentNumber;
                    response.MunicipalCode = queryToProcess.MunicipalCode;

                    // A zero fee leaves ServiceFee unset, so the caller cannot tell a zero fee
                    // from a missing one.
                    if (queryToProcess.ServiceFee != 0) response.ServiceFee = queryToProcess.ServiceFee.ToString();

                    response.StatusCode = queryToProcess.ResidenceQuery.StatusCode;
                    response.StatusDescription = CommonHelper.TranslateDescription(queryToProcess.ResidenceQuery.StatusCode, queryToProcess.ResidenceQuery.HashCode, queryToProcess.ResidenceQuery.StatusDescription);

                    response.HashCode = BuildHashcode(queryToProcess.ResidenceQuery.HashCode);
                }
            }

            return response;
        }

        /// <summary>
        /// Unknown or null names fall to the default and get the same code as DNI.
        /// </summary>
        internal static string GetDocumentType(string documentType)
        {
            switch (documentType)
            {
                case "DNI":
                    return "DN";
                case "DOB":
                    return "MR";
                case "NIE":
                    return "TR";
                default:
                    return "DN";
            }
        }

        /// <summary>
        /// Keeps the last 32 characters of a longer value, or right-pads a shorter one with '0'. A
        /// 40-character value loses its first 8, "AB12" becomes "AB12" followed by 28 zeros, and a
        /// 32-character value is returned unchanged.
        /// </summary>
        public static string BuildHashcode(string hashcodeParameter)
        {
            string hashcode;

            if (hashcodeParameter.Length > 32)
            {
                hashcode = hashcodeParameter.Substring(hashcodeParameter.Length - 32);
            }
            else 
            { 
                hashcode = hashcodeParameter.PadRight(32, '0');
            }

            return hashcode;
        }
    }
}

/*
 * Nested enums for request key kinds, identification document types, large family discount levels
 * and transport type.
 */
namespace Fenvato.SpanishResidenceValidation.Models
{
    public class Enumerations
    {
        public enum KeyType
        {
            Undefined = 0,
            SaraRecordLocator = 1,
            TicketNumber = 2,
            LargeFamily = 3,
            ReissueLargeFamily = 4
        }

        /// <summary>
        /// Undefined is 2 rather than 0, so an unset field of this type reads as NIE.
        /// </summary>
        public enum IdentificationDocumentType
        {
            NIE = 0,
            DNI = 1,
            Undefined = 2,
            DOB = 3
        }

        public enum LargeFamilyType
        {
            NoDiscount = 0,
            OrdinaryDiscount = 1,
            SpecialDiscount = 2
        }

        public enum TransportType { Undefined, Aereo, Maritimo }
    }   
}

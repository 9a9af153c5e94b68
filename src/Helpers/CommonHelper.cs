/*
 * Helpers for hash code handling, status text, and converting the request and response models to
 * and from XML. BuildHashcode brings hash codes up to at least 32 characters.
 * HasBeenQueriedTheRequest treats "000" or the all-zero 32-character value as meaning no query
 * took place. TranslateDescription maps a status code to the text returned to callers.
 * SerializeElement and DeserializeElement turn model objects into a detached XmlElement and back,
 * choosing the model type from the element name.
 */
namespace Fenvato.SpanishResidenceValidation.Helpers
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using Fenvato.SpanishResidenceValidation.Models;
    using Resources = Fenvato.SpanishResidenceValidation.Properties.Resources;

    internal class CommonHelper
    {
        /// <summary>
        /// Returns false only for the literal "000" or for exactly 32 '0' characters, which is what
        /// BuildHashcode gives for a missing input. Any other value, including null, counts as
        /// queried.
        /// </summary>
        internal static bool HasBeenQueriedTheRequest(string hashcode)
        {
            return hashcode != "000" && hashcode != string.Empty.PadRight(32, '0');
        }

        /// <summary>
        /// Values shorter than 32 characters are right-padded with '0', so "ABC" becomes "ABC"
        /// followed by 29 zeros. Values of 32 or more characters come back unchanged, and null or
        /// empty becomes 32 zeros.
        /// </summary>
        public static string BuildHashcode(string hashcodeParameter)
        {
            if (!string.IsNullOrEmpty(hashcodeParameter))
            {
                if (hashcodeParameter.Length < 32)
                {
                    hashcodeParameter = hashcodeParameter.PadRight(32, '0');
                }
            }
            else
            {
                hashcodeParameter = string.Empty.PadRight(32, '0');
            }

            return hashcodeParameter;
        }

        /// <summary>
        /// Starts from the upper-cased StatusDescription, so it must not be null. Codes "000" and
        /// "001" replace it, as does the SARA error code when the hash code starts with "MFOM"; any
        /// other code keeps the upper-cased text. The string overload below applies the same rules,
        /// so the two must be changed together.
        /// </summary>
        public static string TranslateDescription(ValidationResponseCompositeType response)
        {
            string description = response.StatusDescription.ToUpper(CultureInfo.InvariantCulture);

            if (response.StatusCode == "000")
            {
                description = Resources.NOT_VERIFIED_DESCRIPTION;
            }
            else if (response.StatusCode == "001")
            {
                description = Resources.VERIFIED_DESCRIPTION;
            }
            else if (response.StatusCode == Resources.SARA_ERROR_CODE && response.ValidationHashCode.StartsWith("MFOM"))
            {
                description = Resources.NOT_VERIFIED_DESCRIPTION;
            }

            return description;
        }

        /// <summary>
        /// Same mapping as the overload above, for callers holding the fields separately. hashCode
        /// is read only in the SARA error code case and must then be non-null.
        /// </summary>
        public static string TranslateDescription(string statusCode, string hashCode, string statusDescription)
        {
            string description = statusDescription.ToUpper(CultureInfo.InvariantCulture);

            if (statusCode == "000")
            {
                description = Resources.NOT_VERIFIED_DESCRIPTION;
            }
            else if (statusCode == "001")
            {
                description = Resources.VERIFIED_DESCRIPTION;
            }
            else if (statusCode == Resources.SARA_ERROR_CODE && hashCode.StartsWith("MFOM"))
            {
                description = Resources.NOT_VERIFIED_DESCRIPTION;
            }

            return description;
        }

        public static XmlElement SerializeElement(Object obj)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding the
            // default xsi and xsd namespace declarations to the root element.
            ns.Add(string.Empty, string.Empty);

            XmlSerializer xs = new XmlSerializer(obj.GetType());

            MemoryStream memoryStream = new MemoryStream();
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            XmlDocument xmlDocument = new XmlDocument();
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.IndentChar = ' ';

            xs.Serialize(xmlTextWriter, obj, ns);

            // The stream is rewound after writing so that XmlDocument.Load reads the serialized
            // text from its start.
            memoryStream.Seek(0, SeekOrigin.Begin);
            xmlDocument.Load(memoryStream);

            // Importing into a new XmlDocument gives the returned element an owner document
            // separate from the one used for loading.
            var xmlElement = new XmlDocument().ImportNode(xmlDocument.DocumentElement, true) as XmlElement;

            return xmlElement;
        }

        public static Object DeserializeElement(XmlElement xmlElement)
        {
            Object result = null;

            // The serializer is chosen by the root element name, which must exactly equal one of
            // the eight model names listed. Any other name matches no case and the method returns
            // null.
            switch (xmlElement.Name)
            {
                case "ValidationRequestCompositeType":
                    XmlSerializer xsValidationRequest = new XmlSerializer(typeof(ValidationRequestCompositeType));
                    result = xsValidationRequest.Deserialize(new XmlNodeReader(xmlElement));
                    break;
                case "TicketingRequestCompositeType":
                    XmlSerializer xsTicketingRequest = new XmlSerializer(typeof(TicketingRequestCompositeType));
                    result = xsTicketingRequest.Deserialize(new XmlNodeReader(xmlElement));
                    break;
                case "VoidingRequestCompositeType":
                    XmlSerializer xsTicketVoidingRequest = new XmlSerializer(typeof(VoidingRequestCompositeType));
                    result = xsTicketVoidingRequest.Deserialize(new XmlNodeReader(xmlElement));
                    break;
                case "ModifyFareConstructionRequest":
                    XmlSerializer xsModifyFareConstruction = new XmlSerializer(typeof(ModifyFareConstructionRequest));
                    result = xsModifyFareConstruction.Deserialize(new XmlNodeReader(xmlElement));
                    break;
                case "ValidationResponseCompositeType":
                    XmlSerializer xsValidationResponse = new XmlSerializer(typeof(ValidationResponseCompositeType));
                    result = xsValidationResponse.Deserialize(new XmlNodeReader(xmlElement));
                    break;
                case "TicketingResponseCompositeType":
                    XmlSerializer xsTicketingResponse = new XmlSerializer(typeof(TicketingResponseCompositeType));
                    result = xsTicketingResponse.Deserialize(new XmlNodeReader(xmlElement));
                    break;
                case "VoidingResponseCompositeType":
                    XmlSerializer xsTicketVoidingResponse = new XmlSerializer(typeof(VoidingResponseCompositeType));
                    result = xsTicketVoidingResponse.Deserialize(new XmlNodeReader(xmlElement));
                    break;
                case "ModifyFareConstructionResponse":
                    XmlSerializer xsModifyFareConstructionResponse = new XmlSerializer(typeof(ModifyFareConstructionResponse));
                    result = xsModifyFareConstructionResponse.Deserialize(new XmlNodeReader(xmlElement));
                    break;
            }

            return result;
        }
    }
}

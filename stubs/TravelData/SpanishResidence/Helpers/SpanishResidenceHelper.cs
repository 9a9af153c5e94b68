// Stand-in for the Spanish residence helper of the Galileo travel data library (Fenvato.TravelData.SpanishResidence.Helpers), which can't be had.
// The territory comes from the municipal code's province; the resident code from the short table below.
namespace Fenvato.TravelData.SpanishResidence.Helpers
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Tells a resident's territory and the resident code of a trip.
    /// </summary>
    public class SpanishResidenceHelper
    {
        /// <summary>
        /// The territory of each province (the first two digits of a municipal code).
        /// </summary>
        private static readonly Dictionary<string, ResidencyType> Provinces = new Dictionary<string, ResidencyType>
        {
            { "35", ResidencyType.Canarias }, { "38", ResidencyType.Canarias }, { "07", ResidencyType.Baleares }, { "51", ResidencyType.Ceuta }, { "52", ResidencyType.Melilla }
        };

        /// <summary>
        /// The resident code of each territory for a trip to or from it, and its airports.
        /// </summary>
        private static readonly Dictionary<ResidencyType, KeyValuePair<string, string[]>> Territories = new Dictionary<ResidencyType, KeyValuePair<string, string[]>>
        {
            { ResidencyType.Canarias, new KeyValuePair<string, string[]>("RC", new[] { "LPA", "TFN", "TFS", "ACE", "FUE", "SPC", "GMZ", "VDE" }) },
            { ResidencyType.Baleares, new KeyValuePair<string, string[]>("RB", new[] { "PMI", "IBZ", "MAH" }) },
            { ResidencyType.Ceuta, new KeyValuePair<string, string[]>("RU", new[] { "JCU" }) },
            { ResidencyType.Melilla, new KeyValuePair<string, string[]>("RM", new[] { "MLN" }) }
        };

        /// <summary>
        /// The resident code of a trip within a territory.
        /// </summary>
        private const string InterIslandCode = "RI";

        /// <summary>
        /// Gets the helper.
        /// </summary>
        public static SpanishResidenceHelper Instance { get; } = new SpanishResidenceHelper();

        /// <summary>
        /// Gets the territory of a municipal code.
        /// </summary>
        /// <param name="municipalCode">The municipal code.</param>
        /// <returns>The territory, or None.</returns>
        public ResidencyType GetResidencyTypeFromMunicipalCode(string municipalCode)
        {
            ResidencyType residencyType;
            return municipalCode != null && municipalCode.Length >= 2 && Provinces.TryGetValue(municipalCode.Substring(0, 2), out residencyType) ? residencyType : ResidencyType.None;
        }

        /// <summary>
        /// Gets the resident code of a trip: RI within the territory, the territory's code to or from it, empty otherwise.
        /// </summary>
        /// <param name="residencyType">The resident's territory.</param>
        /// <param name="origin">The origin airport.</param>
        /// <param name="destination">The destination airport.</param>
        /// <returns>The resident code.</returns>
        public string GetResidentCodeByResidencyTypeAndOriginAndDestination(ResidencyType residencyType, string origin, string destination)
        {
            KeyValuePair<string, string[]> territory;
            if (!Territories.TryGetValue(residencyType, out territory))
            {
                return string.Empty;
            }

            var inside = new[] { origin, destination }.Count(airport => territory.Value.Contains(airport));
            return inside == 2 ? InterIslandCode : inside == 1 ? territory.Key : string.Empty;
        }
    }
}

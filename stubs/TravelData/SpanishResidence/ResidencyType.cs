// Stand-in for the Spanish residence types of the Galileo travel data library (Fenvato.TravelData.SpanishResidence), which can't be had.
namespace Fenvato.TravelData.SpanishResidence
{
    /// <summary>
    /// The territories whose residents get the air ticket discount.
    /// </summary>
    public enum ResidencyType
    {
        None,
        Canarias,
        Baleares,
        Ceuta,
        Melilla
    }
}

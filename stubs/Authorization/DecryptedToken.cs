// Stand-in for the sign-in service's token values (Fenvato.Authorization.Decrypter), which can't be had.
namespace Fenvato.Authorization.Decrypter.Classes
{
    /// <summary>
    /// The values of an authorization token.
    /// </summary>
    public class DecryptedToken
    {
        /// <summary>
        /// Gets or sets the client identifier.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets the Pseudo City Code.
        /// </summary>
        public string Pcc { get; set; }
    }
}

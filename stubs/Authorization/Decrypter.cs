// Stand-in for the sign-in service's token decrypter (Fenvato.Authorization.Decrypter), which can't be had.
// It decrypts nothing and holds no key: it reads a plain XML token such as
// <Token Service="residence_validation"><ClientId>AGENCY01</ClientId><Pcc>7A2B</Pcc></Token>.
namespace Fenvato.Authorization.Decrypter
{
    using System.Xml.Linq;

    using Fenvato.Authorization.Decrypter.Classes;

    /// <summary>
    /// Reads the values of an authorization token.
    /// </summary>
    public class Decrypter
    {
        /// <summary>
        /// Reads the token's values when it was issued for the given service.
        /// </summary>
        /// <param name="token">The token; one that is not XML throws.</param>
        /// <param name="serviceKey">The service the token must be issued for.</param>
        /// <returns>The token's values, or null when it is for another service.</returns>
        public DecryptedToken ValidateToken(string token, string serviceKey)
        {
            var root = XElement.Parse(token);
            if ((string)root.Attribute("Service") != serviceKey)
            {
                return null;
            }

            return new DecryptedToken { ClientId = (string)root.Element("ClientId"), Pcc = (string)root.Element("Pcc") };
        }
    }
}

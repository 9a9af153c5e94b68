using System.Runtime.Serialization;

namespace Fenvato.SpanishResidenceValidation.Models
{
    /// <summary>
    /// This class encapsulates information that is common to all operation requests.
    ///
    /// Since requests in WCF must be represented using a Data Contract instead
    /// of native CLR types, every client request should inherit this class, that
    /// represents an operation request abstraction.
    /// </summary>
    [DataContract]
    public abstract class RequestCompositeType
    {
        #region Members (3)

        /// <summary>
        /// Represents the authorization token key.
        /// </summary>
        private string key = string.Empty;
        [DataMember]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Represents the authorization token.
        /// </summary>
        private string authorizationToken = string.Empty;
        [DataMember]
        public string AuthorizationToken
        {
            get { return authorizationToken; }
            set { authorizationToken = value; }
        }

        /// <summary>
        /// Represents the plugin Version.
        /// </summary>
        private string pluginVersion = string.Empty;
        [DataMember]
        public string PluginVersion
        {
            get { return pluginVersion; }
            set { pluginVersion = value; }
        }        
        #endregion Members
    }
}

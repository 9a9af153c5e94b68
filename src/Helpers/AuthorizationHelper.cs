namespace Fenvato.SpanishResidenceValidation.Helpers
{
    using System;

    using Fenvato.Authorization.Decrypter;
    using Fenvato.Authorization.Decrypter.Classes;

    /// <summary>
    /// Holds the decrypted token per thread, so later code serving the same request can read it
    /// without passing it along.
    /// </summary>
    public static class AuthorizationHelper
    {
        /// <summary>
        /// Variable of log4net used to log to either the Console or a File
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(AuthorizationHelper).Name);

        /// <summary>
        /// The decrypted token of the request that the current thread serves.
        /// </summary>
        [ThreadStatic]
        private static DecryptedToken decryptedToken;

        /// <summary>
        /// Gets or sets the decrypted token of the request that the current thread serves.
        /// </summary>
        public static DecryptedToken DecryptedToken
        {
            // Because the field is ThreadStatic, only the thread that set it sees the value. Any
            // other thread reads null.
            get { return decryptedToken; }
            private set { decryptedToken = value; }
        }

        /// <summary>
        /// creates a new decrypter and passes the token and the service key to decrypt the token
        /// </summary>
        /// <param name="token">authorization token</param>
        /// <param name="serviceKey">service encryption key</param>
        /// <returns>true or false</returns>
        public static bool AuthorizationTokenValidation(string token, string serviceKey)
        {
            Log.Debug("Start validating token - AuthorizationHelper.");

            // Check to see if the token is empty or not
            if (string.IsNullOrEmpty(token))
            {
                // Null and empty values throw rather than return false, so callers must handle the
                // exception.
                throw new ArgumentNullException("token", "The received Authorization token has no value.");
            }

            if (string.IsNullOrEmpty(serviceKey))
            {
                throw new ArgumentNullException("serviceKey", "The received Service key has no value.");
            }

            Log.Debug("DECRYPTING token.");
            // Reset first so a token left on this thread by an earlier request is never taken as
            // this request's result, even when decryption is skipped or throws.
            DecryptedToken = null;
            bool isValid = false;
            try
            {
                // ValidateToken method checks to see if the token is not null
                if (token.Length > 30 && token.StartsWith("<"))
                {
                    // Tokens of 30 characters or fewer, or not starting with '<', are never
                    // decrypted and end as false, not as an exception.
                    DecryptedToken = new Decrypter().ValidateToken(token, serviceKey);
                }

                // A token that decrypts but carries no Pcc still counts as invalid.
                if (DecryptedToken != null && DecryptedToken.Pcc != null)
                {                    
                    isValid = true;

                    Log.Debug("Validation ok - AuthorizationHelper.");
                }
                else
                {
                    Log.Debug("Validation error - AuthorizationHelper.");
                }

                Log.Debug("End validating token - AuthorizationHelper.");
            }
            catch (Exception ex)
            {
                // Exceptions from decryption are logged and then propagate to the caller.
                Log.Error("Validation error - AuthorizationHelper: " + ex.Message + ". TRACE: " + ex.StackTrace + ".");
                throw ex;
            }

            return isValid;
        }
    }
}

namespace Fenvato.SpanishResidenceValidation.Helpers
{
    using System;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// The class for trace information, internal and is static.
    /// </summary>
    public class TraceHelper
    {
        /// <summary>
        /// A traceSource called 'Fenvato.SpanishResidenceValidation'.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("Fenvato.SpanishResidenceValidation");

        /// <summary>
        /// The Message format.
        /// </summary>
        private const string MessagePattern = "[{0}] {1}";

        /// <summary>
        /// The Origin format.
        /// </summary>
        private const string originFormat = "{0} [{1} - {2}]";

        /// <summary>
        /// This method is to be used for Response information.
        /// </summary>
        /// <param name="message"> message parameter.</param>
        public static void VerboseMessage(string message)
        {
            traceSource.TraceData(TraceEventType.Verbose, 100, "Sara Web Service", message);
            traceSource.Flush();
        }
        
        /// <summary>
        /// This method is to be used for Error information.
        /// </summary>
        /// <param name="message">formatted expression.</param>
        /// <param name="ex"> exception parameter.</param>
        internal static void ErrorMessage(string message, Exception ex)
        {
            traceSource.TraceData(TraceEventType.Error, 100, "Sara Web Service", message + "\n" + ex);
            traceSource.Flush();
        }
        
        /// <summary>
        /// This method is to be used for Verbose information.
        /// </summary>
        /// <param name="clientId">ClienId parameter.</param>
        /// <param name="pcc">pcc parameter.</param>
        /// <param name="message"> message parameter.</param>
        public static void VerboseMessage(string clientId, string pcc, string message)
        {
            string origin = string.Format(CultureInfo.CurrentCulture, originFormat, "Sara Web Service", clientId, pcc);
            traceSource.TraceData(TraceEventType.Verbose, 100, origin, message);
            traceSource.Flush();
        }

        /// <summary>
        /// This method is to be used for Information.
        /// </summary>
        /// <param name="clientId">ClienId parameter.</param>
        /// <param name="pcc">pcc parameter.</param>
        /// <param name="message"> message parameter.</param>
        public static void InformationMessage(string clientId, string pcc, string message)
        {
            string origin = string.Format(CultureInfo.CurrentCulture, originFormat, "Sara Web Service", clientId, pcc);
            traceSource.TraceData(TraceEventType.Information, 100, origin, message);
            traceSource.Flush();
        }

        /// <summary>
        /// This method is to be used for Error information.
        /// </summary>
        /// <param name="clientId">ClienId parameter.</param>
        /// <param name="pcc">pcc parameter.</param>
        /// <param name="message">formatted expression.</param>
        /// <param name="ex"> exception parameter.</param>
        internal static void ErrorMessage(string clientId, string pcc, string message, Exception ex)
        {
            string origin = string.Format(CultureInfo.CurrentCulture, originFormat, "Sara Web Service", clientId, pcc);
            traceSource.TraceData(TraceEventType.Error, 100, origin, message + "\n" + ex);
            traceSource.Flush();
        }
    }
}

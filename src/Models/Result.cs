/*
 * SaraResult carries one result: a validation hashcode, a status code and description, whether a
 * query was made, and when it was processed. It can be filled in one step through the
 * five-argument constructor. It can also be created empty and filled property by property. No rule
 * ties the fields together.
 */
using System;

namespace Fenvato.SpanishResidenceValidation.Models
{
    public class SaraResult
    {
        #region Public methods (2)

        // Constructor.

        public SaraResult() { }

        /// <summary>
        /// Copies each argument into the property of the same name, with no checks, so null strings
        /// are kept as given.
        /// </summary>
        public SaraResult(
            string validationHashCode,
            string statusDescription,
            string statusCode,
            bool queried,
            DateTime processed)
        {
            ValidationHashCode = validationHashCode;
            StatusDescription = statusDescription;
            StatusCode = statusCode;
            Queried = queried;
            Processed = processed;
        }

		#endregion Public methods

        #region Properties (5)

        private string validationHashCode;
        public string ValidationHashCode
        {
            get { return validationHashCode; }
            set { validationHashCode = value; }
        }


        private string statusDescription;
        public string StatusDescription
        {
            get { return statusDescription; }
            set { statusDescription = value; }
        }


        private string statusCode;
        public string StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }


        /// <summary>
        /// With the parameterless constructor, Queried stays false and Processed stays
        /// DateTime.MinValue until they are set.
        /// </summary>
        private bool queried;
        public bool Queried
        {
            get { return queried; }
            set { queried = value; }
        }


        private DateTime processed;
        public DateTime Processed
        {
            get { return processed; }
            set { processed = value; }
        }

        #endregion Properties
    }   
}
